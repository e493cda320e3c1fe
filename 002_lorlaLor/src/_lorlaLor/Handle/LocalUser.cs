/*
 * The local user that packages and template sets are made for.
 */
namespace _lorlaLor.Handle
{
    public class LocalUser
    {
        public string X9GYtv1m533ifmlB { get; set; }
        public string WTNHJXIr2q1uXVUBf { get; set; }
    }
}
