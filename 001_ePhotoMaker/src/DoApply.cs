/*
 * Base type for applying a photo action to an element list; ApplyPhotoAction is virtual and its
 * base body does nothing, so subclasses supply the work.
 */
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace ePhotoMaker
{
    /// <summary>
    /// 读取、保存或应用Photo时的相关处理
    /// </summary>
    public class DoApply
    {
        public DoApply()
        {
        }

        public virtual void ApplyPhotoAction(ActionItem actionItem, ElementList _elementList)
        {
        }
    }
}
