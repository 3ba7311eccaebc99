/*
 * User record stored in the XML configuration's Users list.
 */
namespace LandaLix.Models
{
    public class UserModel
    {
        public string Name { get; set; }
        public string Password { get; set; }
        public bool Admin { get; set; }
        public bool SavePassword { get; set; }
    }
}
