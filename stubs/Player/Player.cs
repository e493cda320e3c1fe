/*
 * Stand-in for the album player program, a host program that is not rebuilt here. Publishing
 * copies it into the album folder beside the page images, the music and player.xml, which names
 * them; the real player shows the pages to the music. This one plays nothing and ends at once.
 */
namespace Player
{
    public static class Player
    {
        public static void Main()
        {
        }
    }
}
