/*
 * The local user that packages and template sets are made for.
 */
namespace _lorlaLor.Handle
{
    public class LocalUser
    {
        public string UserName { get; set; }
        public string UserId { get; set; }
    }
}
