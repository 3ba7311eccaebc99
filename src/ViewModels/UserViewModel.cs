namespace LandaLix.ViewModels
{
    /// <summary>
    /// The user as typed in the login dialog.
    /// </summary>
    public class UserViewModel
    {
        public string UserName { get; private set; }
        public bool SavePassword { get; private set; }

        public UserViewModel(string userName, bool savePassword)
        {
            UserName = userName;
            SavePassword = savePassword;
        }
    }
}
