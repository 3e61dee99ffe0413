using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsApplication1
{
    public class Form1 : Form
    {
        public Form1()
        {
            Text = "Form1";
            ClientSize = new Size(480, 440);
            DoubleBuffered = true;
            ResizeRedraw = true;
            Paint += Form1_Paint;

            Module1.clList = new Color[] { Color.Red, Color.Orange, Color.Yellow, Color.Lime, Color.Cyan, Color.DodgerBlue,
                Color.Magenta, Color.HotPink, Color.White, Color.Gold, Color.Coral };
            Module1.backCl = Color.Black;
            Module1.foreCl = Color.Peru;
            Module1.clN = 9;

            // The trunk, in model units with y upward; each level is r as long, turned theta degrees
            // to either side, down to Limit levels.
            Module1.sP = new PointF(0, 0);
            Module1.eP = new PointF(0, 1);
            Module1.theta = 30;
            Module1.r = 0.7;
            Module1.Limit = 5;

            // The template spiral lies along a branch of length 7 (UzuShapeL/R scale it by
            // 0.6 / 4.2): two turns from its centre out to the middle of the branch, on its left.
            Module1.Nuzu = 300;
            for (int i = 1; i <= Module1.Nuzu; i++)
            {
                double t = i / (double)Module1.Nuzu;
                Module1.Pnt[i] = new PointF((float)(3.5 + 2 * t * Math.Sin(4 * Math.PI * t)), (float)(2 - 2 * t * Math.Cos(4 * Math.PI * t)));
            }
        }

        private void Form1_Paint(object sender, PaintEventArgs e)
        {
            // The tree spans x from -1.6 to 1.6 and y from 0 to 2.9, blooms included.
            Module1.BoxW = ClientSize.Width;
            Module1.BoxH = ClientSize.Height;
            Module1.Unit = Math.Min(Module1.BoxW / 3.4, Module1.BoxH / 3.1);
            Module1.xo = Module1.BoxW / 2;
            Module1.yo = (Module1.BoxH - 2.9 * Module1.Unit) / 2;

            e.Graphics.Clear(Module1.backCl);
            branch(e.Graphics, Module1.sP, Module1.eP, Module1.Limit);
        }

        private static void branch(Graphics g, PointF sP, PointF eP, int n)
        {
            double a, len, c;
            PointF lP, rP;

            using (Pen p = new Pen(Module1.foreCl, n + 1))
                g.DrawLine(p, screen(sP), screen(eP));
            if (n == 0)
            {
                Module1.bloom(g, sP, eP, 120, 7, Module1.clN);
                return;
            }

            a = Math.Atan2(eP.Y - sP.Y, eP.X - sP.X);
            len = Module1.r * Math.Sqrt(Math.Pow(eP.X - sP.X, 2) + Math.Pow(eP.Y - sP.Y, 2));
            c = Module1.theta / 180 * Math.PI;
            lP = new PointF((float)(eP.X + len * Math.Cos(a + c)), (float)(eP.Y + len * Math.Sin(a + c)));
            rP = new PointF((float)(eP.X + len * Math.Cos(a - c)), (float)(eP.Y + len * Math.Sin(a - c)));
            if (n == 1)
            {
                Module1.UzuShapeL(g, eP, lP, 3, Module1.clN);
                Module1.UzuShapeR(g, eP, rP, 3, Module1.clN);
            }
            branch(g, eP, lP, n - 1);
            branch(g, eP, rP, n - 1);
        }

        private static Point screen(PointF P)
        {
            return new Point((int)Math.Round(Module1.xo + P.X * Module1.Unit), (int)Math.Round(Module1.BoxH - (Module1.yo + P.Y * Module1.Unit)));
        }
    }
}
