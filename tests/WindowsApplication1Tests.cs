/*
 * Checks the Visual Basic startup and Form1's drawing. Main must run Form1 as its main form and
 * raise Shutdown when it closes. Form1 must fill most of its area with a tree that shows bloom
 * colours. Module1's bloom and spiral routines are drawn into a plain 100 pixel bitmap so that
 * their geometry can be measured directly.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WindowsApplication1;
using WindowsApplication1.My;
using Xunit;

namespace tests
{
    public class WindowsApplication1Tests
    {
        [Fact]
        public void MainRunsForm1UntilItClosesAndShutsDown()
        {
            Form1 main = null;
            bool shutdown = false;
            MyProject.Application.Shutdown += (s, e) => shutdown = true;
            // Main blocks in the message loop, so the form is closed from a timer tick on that
            // same thread about 100 ms after the start; stopping the timer first keeps the tick
            // from running again.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                main = Application.OpenForms.OfType<Form1>().Single();
                main.Close();
            };
            timer.Start();
            // Run returns only after the main form closes, because ShutdownStyle is
            // AfterMainFormCloses.
            MyApplication.Main(new string[0]);
            // Closing Form1 ended the application's run: it was the main form.
            Assert.NotNull(main);
            Assert.True(shutdown);
        }

        [Fact]
        public void Form1DrawsTheTreeWithBloomsFillingItsArea()
        {
            // One size is wider than tall and the other taller than wide, so the tree is checked
            // against whichever dimension limits it.
            using (Form1 form = new Form1())
                foreach (Size size in new[] { new Size(480, 440), new Size(300, 500) })
                {
                    form.ClientSize = size;
                    using (Bitmap picture = new Bitmap(size.Width, size.Height))
                    {
                        form.DrawToBitmap(picture, new Rectangle(Point.Empty, size));
                        // The bounds start inverted so that the first pixel that is not background
                        // sets them; every non-background pixel then widens the box.
                        int top = size.Height, bottom = 0, left = size.Width, right = 0;
                        bool bloom = false;
                        for (int x = 0; x < size.Width; x++)
                            for (int y = 0; y < size.Height; y++)
                            {
                                Color c = picture.GetPixel(x, y);
                                // Only the first nine entries of clList count as bloom colours.
                                bloom |= Module1.clList.Take(9).Any(cl => cl.ToArgb() == c.ToArgb());
                                if (c.ToArgb() == Module1.backCl.ToArgb())
                                    continue;
                                top = Math.Min(top, y);
                                bottom = Math.Max(bottom, y);
                                left = Math.Min(left, x);
                                right = Math.Max(right, x);
                            }
                        Assert.Equal(Module1.backCl.ToArgb(), picture.GetPixel(0, 0).ToArgb());
                        // The lowest drawn pixel is taken at mid-width, where the trunk's base
                        // must be in foreCl.
                        Assert.Equal(Module1.foreCl.ToArgb(), picture.GetPixel(size.Width / 2, bottom).ToArgb());
                        // Passing needs only one dimension over 90 percent, since the tree keeps
                        // its shape and fills just the limiting side.
                        Assert.True(right - left > 0.9 * size.Width || bottom - top > 0.9 * size.Height);
                        Assert.True(bloom);
                    }
                }
        }

        // Model and screen coordinates are one pixel to the unit, y flipped in a 100 pixel box.
        static Bitmap Drawn(Action<Graphics> draw)
        {
            // The Form1 is created and disposed before the fields are set, so any values it writes
            // to Module1 are replaced by these.
            new Form1().Dispose();
            Module1.xo = 0;
            Module1.yo = 0;
            Module1.Unit = 1;
            Module1.BoxH = 100;
            Bitmap picture = new Bitmap(100, 100);
            using (Graphics g = Graphics.FromImage(picture))
                draw(g);
            return picture;
        }

        [Fact]
        public void BloomFansFromTheTipFourTenthsOfTheBranchLong()
        {
            // With y flipped, the branch runs from screen (50, 90) up to its tip at (50, 50), 40
            // long; a bloom 0.4 as long reaches 16 pixels, so along the -45, 0 and 45 degree rays
            // the pixel at 15 is clList[2] and the pixel at 18 is untouched.
            using (Bitmap picture = Drawn(g => Module1.bloom(g, new PointF(50, 10), new PointF(50, 50), 90, 3, 2)))
                foreach (double a in new[] { -45, 0, 45 })
                {
                    Func<int, Color> at = d => picture.GetPixel((int)Math.Round(50 + d * Math.Sin(a * Math.PI / 180)), (int)Math.Round(50 - d * Math.Cos(a * Math.PI / 180)));
                    Assert.Equal(Module1.clList[2].ToArgb(), at(15).ToArgb());
                    Assert.Equal(0, at(18).ToArgb());
                }
            // With 9 as the last argument, the pixel 14 above the tip must still be one of the
            // first nine colours.
            using (Bitmap picture = Drawn(g => Module1.bloom(g, new PointF(50, 10), new PointF(50, 50), 90, 3, 9)))
                Assert.Contains(picture.GetPixel(50, 36).ToArgb(), Module1.clList.Take(9).Select(c => c.ToArgb()));
        }

        [Fact]
        public void SpiralsLeftAndRightAreMirrorImages()
        {
            // P and Q lie on model y = 50, which is also screen row 50, so mirroring across their
            // line maps screen row y to 100 - y.
            PointF P = new PointF(10, 50), Q = new PointF(80, 50);
            using (Bitmap left = Drawn(g => Module1.UzuShapeL(g, P, Q, 1, 0)), right = Drawn(g => Module1.UzuShapeR(g, P, Q, 1, 0)))
            {
                int above = 0;
                for (int x = 0; x < 100; x++)
                    for (int y = 1; y < 100; y++)
                    {
                        Assert.Equal(left.GetPixel(x, y), right.GetPixel(x, 100 - y));
                        if (y < 50 && left.GetPixel(x, y).A > 0)
                            above++;
                    }
                // More than 100 drawn pixels above the line show that the spiral is not flat, so
                // the mirror check compares real curves.
                Assert.True(above > 100);
            }
        }
    }
}
