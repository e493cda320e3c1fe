/*
 * The elements a photo action applies to.
 */
using System.Collections.Generic;

namespace ePhotoMaker
{
    public class ElementList : List<ElementItem>
    {
    }
}
