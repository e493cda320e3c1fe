/*
 * What the main window is doing.
 */
namespace _lorlaLor.Product
{
    public enum Application_State
    {
        空,
        照片放置,
        照片拖动,
        双页编辑,
        储存记录
    }
}
