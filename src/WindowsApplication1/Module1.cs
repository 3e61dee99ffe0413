/*
 * Draws decorative strokes onto a Graphics surface in world coordinates, using shared static
 * fields to map each point (X, Y) to the pixel (xo + X*Unit, BoxH - (yo + Y*Unit)), so Y grows
 * upward. bloom fans straight rays out from the end of a segment. UzuShapeL and UzuShapeR stamp
 * squares along the point list Pnt[1..Nuzu], turned to the segment's direction and scaled to its
 * length. Callers must set clList, Pnt, Nuzu, xo, yo, Unit and BoxH before drawing.
 */
using System;
using System.Drawing;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace WindowsApplication1
{
    static class Module1
    {
        public static double BoxW;
        public static double BoxH;
        public static double xo;
        public static double yo;
        public static double Xl;
        public static double Yl;
        public static double Unit;
        public static int Nscale;
        public static int Limit;
        public static int clN;
        public static int ifButton;
        public static double theta;
        public static double r;
        public static Color cl;
        public static Color backCl;
        public static Color foreCl;
        public static int modeFlag;
        public static int pCnt;
        public static int Nuzu;
        public static double tAx;
        public static double tAy;
        public static double tBx;
        public static double tBy;
        public static PointF sP;
        public static PointF eP;
        public static PointF fP;
        /// <summary>
        /// Slots 0..300 exist, but the shape methods read only 1..Nuzu, so Nuzu must not exceed
        /// 300.
        /// </summary>
        public static PointF[] Pnt = new PointF[301];
        public static Color[] clList = new Color[11];
        public static Color[] backList = new Color[5];
        public static Color[] foreList = new Color[5];
        // One generator for every call, so colours picked in quick succession still vary.
        static Random rnd = new Random();

        public static void bloom(Graphics g, PointF sP, PointF eP, double ang, int N, int clN)
        {
            double a, b, c, d, e, f;
            Pen p;
            double s;
            int i, n;
   
            a = eP.X - sP.X;
            d = eP.Y - sP.Y;
            // f is the segment length, and a and d become its unit direction; if sP equals eP, f
            // is zero and both become NaN.
            f = Math.Sqrt(Math.Pow(a, 2.0) + Math.Pow(d, 2.0));
            a = a / f;
            d = d / f;
       
            Point nP, mP; 
            // This local shadows the shared field r; rays are 40% of the segment length, so a
            // segment of length 10 gives rays of length 4.
            double r = f * 0.4;

            c = ang / 180 * Math.PI;
            // Rays are spread evenly across the angle ang, centred on the segment direction: with
            // ang 90 and N 4, s is π/6 and the rays sit at −45°, −15°, 15° and 45°.
            s = c / (N - 1);
            nP = new Point((int)Math.Round(xo + eP.X * Unit), (int)Math.Round(BoxH - (yo + eP.Y * Unit)));
          
            // Index 9 picks one of clList[0..8] at random; any other value indexes clList
            // directly.
            if (clN==9)
            {
                n = rnd.Next(9);  
                p = new Pen(clList[n]);
            }
            else
            {
                p = new Pen(clList[clN]); 
            }

            double px, py, pt;
            for (i = 1; i <= N; i++)
            {
                b = -c / 2 + (i - 1) * s;
                e = Math.Cos(b);
                pt = Math.Sin(b);
                // Rotates the unit direction (a, d) by b, scales it by r and offsets it from eP to
                // get each ray's tip.
                px = (a * e - d * pt) * r + eP.X;
                py = (a * pt + d * e) * r + eP.Y;
                mP = new Point((int)Math.Round(xo + px * Unit), (int)Math.Round(BoxH - (yo + py * Unit)));
                g.DrawLine(p, nP, mP);
            }
            p.Dispose();
        }

        public static void UzuShapeL(Graphics  g, PointF P, PointF Q, int bold, int clN)
        {
            SolidBrush p;
            double a,c,d,e;
            int i, x,z,c1;
            int bh;
            double rNmz,rmiti;
            PointF[] disPnt = new PointF[301];

            d = Q.X - P.X;
            e = Q.Y - P.Y;
            c = Math.Sqrt(Math.Pow(d,2)+Math.Pow(e, 2));
            // rmiti and a are the sine and cosine of the P→Q direction.
            rmiti = e / c;
            a =d / c;
            // The Pnt coordinates are scaled by 0.6/4.2 of the segment length, so a segment of
            // length 7 gives a factor of 1.
            rNmz =0.6* c / 4.2;

            for (i = 1; i <= Nuzu; i++)
            {
                disPnt[i].X = (float)(rNmz * (a * Pnt[i].X - rmiti * Pnt[i].Y ));
                disPnt[i].Y = (float)(rNmz * (rmiti * Pnt[i].X + a * Pnt[i].Y ));
            }

            if(clN==9){
                c1 = rnd.Next(9);
                p = new SolidBrush(clList[c1]);
            }else{
                p = new SolidBrush(clList[clN]);
            }

            for (i = 1; i <= Nuzu; i++)
            {
                // Square size grows linearly along the curve: with bold 6 and Nuzu 30, i = 1
                // rounds to 0 and is raised to 1, and i = 30 gives 6.
                bh = (int)Math.Round(bold * (i / (double)Nuzu));
                if (bh < 1) bh = 1;
                // Each square's top-left corner sits on the mapped point.
                x = (int)Math.Round(xo + (P.X + disPnt[i].X) * Unit);
                z = (int)Math.Round(BoxH - (yo + (P.Y + disPnt[i].Y) * Unit));
                g.FillRectangle(p, x, z, bh, bh);               
            }
            p.Dispose();
       
        }

        public static void UzuShapeR(Graphics g, PointF P, PointF Q, int bold, int clN)
        {
            SolidBrush p; 
            int x, z, c1, bh;   
            double a, c, d, e, rNmz, rmiti;
            PointF[] disPnt = new PointF[301];

            d = Q.X - P.X;
            e = Q.Y - P.Y;
            c = Math.Sqrt(Math.Pow(d, 2.0) + Math.Pow(e, 2.0));
            rmiti = e / c;
            a = d / c;
            rNmz = 0.6 * c / 4.2;

            int i;
            for (i = 1; i <= Nuzu; i++)
            {
                // Negating Pnt's Y before the rotation mirrors the curve across the P→Q line,
                // compared with UzuShapeL.
                disPnt[i].X = (float)(rNmz * (a * Pnt[i].X - rmiti * -Pnt[i].Y));
                disPnt[i].Y = (float)(rNmz * (rmiti * Pnt[i].X + a * -Pnt[i].Y));
            }

            if (clN == 9)
            {
                c1 = rnd.Next(9);
                p = new SolidBrush(clList[c1]);
            }
            else
            {
                p = new SolidBrush(clList[clN]);
            }

            for (i = 1; i <= Nuzu; i++)
            {
                bh = (int)Math.Round(bold * (i / (double)Nuzu));
                if (bh < 1) bh = 1;
                x = (int)Math.Round(xo + (P.X + disPnt[i].X) * Unit);
                z = (int)Math.Round(BoxH - (yo + (P.Y+disPnt[i].Y) * Unit));
                g.FillRectangle(p, x, z, bh, bh);              
            }
            p.Dispose();

        }

    }
}
