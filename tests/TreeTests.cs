/*
 * Starts the tree program once for the whole class and checks it through pictures saved from its
 * window: the starting tree and text, which way rotate turns, that each key changes one value by
 * its step and redraws, and that key 83 writes a file named from the values. All tests share that
 * one running program and its values, so parallel runs are turned off and the key test reads each
 * value just before it acts.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using tree;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    // The tree program runs as it starts, its window on the PascalABC.NET runtime's stand-in;
    // keys are handed to it as the window hands them on.
    public class TreeTests
    {
        /// <summary>
        /// Colour expected for the trunk and branches, kept as an ARGB int so it compares with
        /// GetPixel results.
        /// </summary>
        static readonly int green = Color.FromArgb(140, 255, 144).ToArgb();

        static TreeTests()
        {
            // Main runs on a background thread, so the test run can end without the program's
            // window being closed.
            new Thread(Program.Main) { IsBackground = true }.Start();
            // The key handler is set once the first frame is drawn.
            Wait(() => GraphABC.GraphABC.OnKeyDown != null);
        }

        /// <summary>
        /// Polls every 20 ms for at most 500 tries, about ten seconds, then asserts the condition
        /// so that a timeout fails the test.
        /// </summary>
        static void Wait(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++)
                Thread.Sleep(20);
            Assert.True(done());
        }

        /// <summary>
        /// Save holds the form's lock while writing, so the bytes are never a half-drawn frame; the
        /// one file name is overwritten on each call.
        /// </summary>
        static byte[] Saved()
        {
            GraphABC.GraphABC.Window().Save("picture.png");
            return File.ReadAllBytes("picture.png");
        }

        [Fact]
        public void StartDrawsTheTrunkAndTreeInGreenOnBlackWithInfo()
        {
            using (Bitmap picture = new Bitmap(new MemoryStream(Saved())))
            {
                // The trunk top is expected at mid-width, 2 * 80 pixels above the bottom; right is
                // the tip turned 45 degrees about that point, so the midpoint between them lies on
                // a branch.
                int x = picture.Width / 2, y = picture.Height - 2 * 80;
                Point tip = Program.rotate(x, y, x, y - 80, 0), right = Program.rotate(x, y, tip.X, tip.Y, 45);
                Assert.True(picture.Width > 1000);
                Assert.Equal(green, picture.GetPixel(x, picture.Height - 1).ToArgb());
                Assert.Equal(green, picture.GetPixel(x, y + 1).ToArgb());
                Assert.Equal(green, picture.GetPixel((x + right.X) / 2, (y + right.Y) / 2).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), picture.GetPixel(picture.Width - 1, 0).ToArgb());
                // The text is smoothed: its pixels are shades of green.
                bool text = false;
                // Antialiased text has no single colour, so the top-left 40 by 15 pixels are
                // searched for any pixel where green dominates.
                for (int i = 0; i < 40; i++)
                    for (int j = 0; j < 15; j++)
                    {
                        Color c = picture.GetPixel(i, j);
                        text |= c.G > 100 && c.B < c.G;
                    }
                Assert.True(text);
            }
        }

        [Fact]
        public void RotateTurnsClockwiseOnTheScreen()
        {
            // Turning (15, 5) by 90 about (5, 5) gives (5, 15), which is below the centre because
            // screen y grows downward, so positive angles turn clockwise.
            Assert.Equal(new Point(5, 15), Program.rotate(5, 5, 15, 5, 90));
            Assert.Equal(new Point(5, -5), Program.rotate(5, 5, 15, 5, -90));
        }

        [Fact]
        public void KeysChangeTheirValueAndRedraw()
        {
            // Each entry pairs a key code with the value it should change and by how much; the
            // check to 9 decimal places absorbs floating error in the 0.01 steps.
            var keys = new (int key, Func<double> value, double step)[]
            {
                (37, () => Program.depth, -1), (39, () => Program.depth, 1),
                (38, () => Program.length, 1), (40, () => Program.length, -1),
                (104, () => Program.ang, 1), (98, () => Program.ang, -1),
                (102, () => Program.angle_difference, 1), (100, () => Program.angle_difference, -1),
                (107, () => Program.length_difference, 0.01), (109, () => Program.length_difference, -0.01),
            };
            // The picture is saved before each key and compared once is_arrow_pressed clears, so a
            // key that changes its value without redrawing fails the test.
            foreach (var k in keys)
            {
                double before = k.value();
                byte[] picture = Saved();
                GraphABC.GraphABC.OnKeyDown(k.key);
                Assert.Equal(before + k.step, k.value(), 9);
                Wait(() => !Program.is_arrow_pressed);
                Assert.NotEqual(picture, Saved());
            }
        }

        [Fact]
        public void SSavesThePictureNamedByItsValuesWithoutRedraw()
        {
            // The expected name is built from the values the program starts with.
            File.Delete("output_8_80_0.8_45_15.png");
            GraphABC.GraphABC.OnKeyDown(83);
            // Saving leaves is_arrow_pressed false, so no redraw is started.
            Assert.False(Program.is_arrow_pressed);
            Assert.True(File.Exists("output_8_80_0.8_45_15.png"));
        }
    }
}
