/*
 * Draws a fractal tree in a GraphABC window and repaints it whenever a key edits one of its shape
 * parameters. Main initializes the runtime modules, then the two colors, then enters main_loop,
 * which has no exit from its outer loop. main_loop copies the starting constants into shared
 * static fields, draws a trunk and hands its top to tree, which recurses one level per unit of
 * depth. KeyDown changes those same statics and sets is_arrow_pressed, which ends main_loop's wait
 * so the next pass repaints. init_constants must run before main_loop, because the colors are
 * static fields rather than constants.
 */
using PABCSystem;

using GraphABC;

namespace tree
{
    public class Program
    {
        /// <summary>
        /// Starting values only; main_loop copies them into the mutable fields once, so key edits
        /// then persist across redraws.
        /// </summary>
        public const int const_DEPTH = 8;
        public const int const_LENGTH = 80;
        public const int const_ANG = 45;
        public const int const_ANG_DIFF = 15;
        public const double const_LENGTH_DIFF = 0.8;
        /// <summary>
        /// Despite the const_ prefix, both colors are mutable statics filled in by init_constants.
        /// </summary>
        public static System.Drawing.Color const_TREE_COLOR;
        public static System.Drawing.Color const_BACKGROUND_COLOR;
        public const bool const_IS_INFO_MODE_ON = true;
        public static int depth;
        public static int length;
        public static int ang;
        public static int angle_difference;
        public static double length_difference;
        /// <summary>
        /// KeyDown sets this flag and main_loop clears it before each wait.
        /// </summary>
        public static bool is_arrow_pressed;
        /// <summary>
        /// Guard that makes init_modules run its body once.
        /// </summary>
        public static bool modules_initialized;

        public static void Main()
        {
          Program.init_modules();
          Program.init_constants();
          Program.main_loop();
          PABCSystem.PABCSystem.__FinalizeModule__();
        }

        /// <summary>
        /// Rotates (x, y) about (cx, cy) by angle degrees. Screen y grows downward, so a positive
        /// angle turns clockwise on screen. Example: rotate(0, 0, 0, -10, 90) gives x = 0 and y =
        /// -10, so X = 0 - (-10)·1 = 10 and Y = 0 + (-10)·0 = 0; a point straight up becomes a
        /// point to the right.
        /// </summary>
        public static System.Drawing.Point rotate(int cx, int cy, int x, int y, double angle)
        {
            System.Drawing.Point point = default(System.Drawing.Point);
            angle *= System.Math.PI / 180;
            x -= cx;
            y -= cy;
            point.X = PABCSystem.PABCSystem.Round(x * PABCSystem.PABCSystem.Cos(angle) - y * PABCSystem.PABCSystem.Sin(angle) + cx);
            point.Y = PABCSystem.PABCSystem.Round(x * PABCSystem.PABCSystem.Sin(angle) + y * PABCSystem.PABCSystem.Cos(angle) + cy);
            return point;
        }

        /// <summary>
        /// Draws two branches from (x, y), each len long and turned ±ang from the direction given
        /// by angle. The pen width equals n, so branches thin toward the leaves. A call with n of 0
        /// or below still draws its pair and stops, so depth 8 yields 9 levels. Each level scales
        /// len by length_difference: 80 gives 64, then Round(51.2) = 51. Each child's base
        /// direction shifts by ±angle_difference, and the offsets add up along a path.
        /// </summary>
        public static void tree(int x, int y, int len, int n, double angle)
        {
            System.Drawing.Point tip;
            System.Drawing.Point right_child;
            GraphABC.GraphABC.Pen().Width = n;
            // Tip is the point len straight up from (x, y), turned to this call's direction; the
            // children are that tip swung ±ang around the same base.
            tip = rotate(x, y, x, y - len, angle);
            right_child = rotate(x, y, tip.X, tip.Y, Program.ang);
            System.Drawing.Point left_child;
            left_child = rotate(x, y, tip.X, tip.Y, -Program.ang);
            GraphABC.GraphABC.Line(x, y, right_child.X, right_child.Y);
            GraphABC.GraphABC.Line(x, y, left_child.X, left_child.Y);
            if (n > 0)
            {
                Program.tree(right_child.X, right_child.Y, PABCSystem.PABCSystem.Round(len * Program.length_difference), n - 1, angle + Program.angle_difference);
            }
            if (n > 0)
            {
                Program.tree(left_child.X, left_child.Y, PABCSystem.PABCSystem.Round(len * Program.length_difference), n - 1, angle - Program.angle_difference);
            }
        }

        /// <summary>
        /// The key-down handler. Each case changes one parameter and sets
        /// is_arrow_pressed, which ends the wait in main_loop and triggers a redraw. No value is
        /// clamped, so depth, length and the ratio can go to zero or below.
        /// </summary>
        public static void KeyDown(int key)
        {
            switch (key)
            {
                case 37:
                    {
                        Program.depth--;
                        Program.is_arrow_pressed = true;
                        return;
                    }
                case 38:
                    {
                        Program.length++;
                        Program.is_arrow_pressed = true;
                        return;
                    }
                case 39:
                    {
                        Program.depth++;
                        Program.is_arrow_pressed = true;
                        return;
                    }
                case 40:
                    {
                        Program.length--;
                        Program.is_arrow_pressed = true;
                        return;
                    }
                case 98:
                    {
                        Program.ang--;
                        Program.is_arrow_pressed = true;
                        return;
                    }
                case 100:
                    {
                        Program.angle_difference--;
                        Program.is_arrow_pressed = true;
                        return;
                    }
                case 102:
                    {
                        Program.angle_difference++;
                        Program.is_arrow_pressed = true;
                        return;
                    }
                case 104:
                    {
                        Program.ang++;
                        Program.is_arrow_pressed = true;
                        return;
                    }
                case 107:
                    {
                        Program.length_difference += 0.01;
                        Program.is_arrow_pressed = true;
                        return;
                    }
                case 109:
                    {
                        Program.length_difference -= 0.01;
                        Program.is_arrow_pressed = true;
                        return;
                    }
                case 83:
                    {
                        // Saving does not set is_arrow_pressed, so the wait in main_loop continues
                        // and nothing is redrawn.
                        GraphABC.GraphABC.Window().Save(PABCSystem.PABCSystem.__na318c24216defe206feeb73e(PABCSystem.PABCSystem.__na318c24216defe206feeb73e(PABCSystem.PABCSystem.__na318c24216defe206feeb73e(PABCSystem.PABCSystem.__na318c24216defe206feeb73e(PABCSystem.PABCSystem.__na318c24216defe206feeb73e("output_", Program.depth) + "_", Program.length) + "_", Program.length_difference) + "_", Program.ang) + "_", Program.angle_difference) + ".png");
                        return;
                    }
            }
        }

        public static void show_info()
        {
            // Text is drawn over a background-colored brush, so the info lines blend into the
            // cleared window.
            GraphABC.GraphABC.Brush().Color = Program.const_BACKGROUND_COLOR;
            GraphABC.GraphABC.Font().Color = Program.const_TREE_COLOR;
            GraphABC.GraphABC.TextOut(0, 0, "Depth: ");
            GraphABC.GraphABC.TextOut(45, 0, Program.depth);
            GraphABC.GraphABC.TextOut(0, 20, "Length: ");
            GraphABC.GraphABC.TextOut(45, 20, Program.length);
            GraphABC.GraphABC.TextOut(0, 40, "Length difference: ");
            GraphABC.GraphABC.TextOut(110, 40, Program.length_difference);
            GraphABC.GraphABC.TextOut(0, 60, "Angle: ");
            GraphABC.GraphABC.TextOut(45, 60, Program.ang);
            GraphABC.GraphABC.TextOut(0, 80, "Angle difference: ");
            GraphABC.GraphABC.TextOut(110, 80, Program.angle_difference);
        }

        public static void main_loop()
        {
            Program.depth = Program.const_DEPTH;
            Program.length = Program.const_LENGTH;
            Program.ang = Program.const_ANG;
            Program.angle_difference = Program.const_ANG_DIFF;
            Program.length_difference = Program.const_LENGTH_DIFF;
            GraphABC.GraphABC.Window().Maximize();
            GraphABC.GraphABC.Pen().Color = Program.const_TREE_COLOR;
            // From here on, drawing goes to an off-screen buffer, and Redraw shows each finished
            // frame at once.
            GraphABC.GraphABC.LockDrawing();
            while (true)
            {
                GraphABC.GraphABC.ClearWindow(Program.const_BACKGROUND_COLOR);
                Program.show_info();
                GraphABC.GraphABC.Pen().Width = Program.depth;
                // The trunk rises from the bottom center and is twice the current length. Its pen
                // width is the depth, which matches the width of the first tree call.
                GraphABC.GraphABC.Line(GraphABC.GraphABC.Window().Width / 2, GraphABC.GraphABC.Window().Height, GraphABC.GraphABC.Window().Width / 2, GraphABC.GraphABC.Window().Height - Program.length * 2);
                Program.tree(GraphABC.GraphABC.Window().Width / 2, GraphABC.GraphABC.Window().Height - Program.length * 2, Program.length, Program.depth, 0);
                GraphABC.GraphABC.Redraw();
                // Cleared after the frame is shown, so that only a key pressed from now on causes
                // the next repaint.
                Program.is_arrow_pressed = false;
                while (!(Program.is_arrow_pressed))
                {
                    // Spins until KeyDown sets the flag. The handler is assigned on every pass, so
                    // it is in place from the first wait onward.
                    GraphABC.GraphABC.OnKeyDown = new GraphABC.__nc610fd5a715700d969ee2478(Program.KeyDown);
                }
            }
        }

        public static void init_modules()
        {
          if (!Program.modules_initialized)
          {
            Program.modules_initialized = true;
            // The locale entries are added before any module is initialized.
            PABCSystem.PABCSystem.__CONFIG__.Add("locale", "ru");
            PABCSystem.PABCSystem.__CONFIG__.Add("full_locale", "ru-RU");
            __RedirectIOMode.__RedirectIOMode.__InitModule__();
            GraphABC.GraphABC.__InitModule__();
            PABCSystem.PABCSystem.__InitModule__();
            PABCExtensions.PABCExtensions.__InitModule__();
          }
        }

        public static void init_constants()
        {
            Program.const_TREE_COLOR = GraphABC.GraphABC.RGB(140, 255, 144);
            // The background is black, and the tree and its text are a light green.
            Program.const_BACKGROUND_COLOR = GraphABC.GraphABC.RGB(0, 0, 0);
        }
    }
}
