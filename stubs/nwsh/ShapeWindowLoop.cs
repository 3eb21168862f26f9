/*
 * Plain stand-in for the 3-D shape window's render loop (run_ShapeW), which opened the GLFW window
 * and drew the shapes each frame. It keeps the loop's life cycle only: set_start_values loads the
 * starting values, the loop runs a frame at a time while run_ShapeW_flag is 1 (ShapeW_stop_OW
 * clears it), and stop_ShapeW records the stop.
 */
using System.Threading;

internal partial class Module1
{
    internal static int run_ShapeW()
    {
        Module1.set_start_values();
        while (Module1.run_ShapeW_flag == 1)
            Thread.Sleep(16);
        return Module1.stop_ShapeW();
    }
}
