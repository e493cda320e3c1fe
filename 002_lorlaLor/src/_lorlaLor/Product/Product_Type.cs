/*
 * The product the program is sold as.
 */
namespace _lorlaLor.Product
{
    public enum Product_Type
    {
        AirPhoto,
        AirPhotoPHB,
        GuangFPhotoPHB,
        GiftPhotoPHB
    }
}
