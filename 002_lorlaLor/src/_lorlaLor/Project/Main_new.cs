/*
 * The state of the main window's photo work: the photo count and the result of loading the engine.
 */
namespace _lorlaLor.Project
{
    public class Main_new
    {
        public static int Count;
        public static int engine_loading_result;
    }
}
