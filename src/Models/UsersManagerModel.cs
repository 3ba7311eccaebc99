/*
 * Runs the login loop. It shows a user-selection dialog over the owner window, checks the chosen
 * name and typed password against the configured users, and asks whether to retry after each
 * failure. On success it records the user's name and admin flag, and it copies the dialog's
 * save-password choice into the configuration.
 */
using LandaLix.Dialogs;
using System.Linq;
using System.Windows;

namespace LandaLix.Models
{
    public class UsersManagerModel
    {
        #region consts
        private static readonly string errorMsg = "Error";
        private static readonly string defaultPassword = "<DEFAULT_PASSWORD>";
        private static readonly string userDoesntExistMsg = "This user doen't exists! Try again?";
        private static readonly string invalidPasswordMsg = "Wrong password! Try with other?";
        #endregion
        #region properties
        public IConfigurator Configurator { get; private set; }
        public string CurrentUserName { get; private set; }
        public bool IsAdminMode { get; private set; }
        #endregion
        #region ctor
        private Window ownerWindow;
        public UsersManagerModel(IConfigurator configurator, Window ownerWindow)
        {
            Configurator = configurator;
            this.ownerWindow = ownerWindow;
        }
        #endregion
        #region methods
        public bool TryToAuthorize()
        {
            var result = false;
            // Cleared only here, so after a failed attempt the property can still hold the last
            // name tried.
            CurrentUserName = string.Empty;
            while (true)
            {
                // A fresh dialog is built on each pass of the loop.
                var enterWindow = new UserEnterDialog(Configurator.Config.Users);
                enterWindow.Owner = ownerWindow;
                enterWindow.ShowDialog();
                if (enterWindow.ModalResult)
                {
                    CurrentUserName = enterWindow.SelectedUser.UserName;
                    var currentUser = Configurator.Config.Users
                        .Where(item => item.Name == CurrentUserName)
                        .FirstOrDefault();
                    // Looked up before the null check, but used only in the success branch, where
                    // the user is known to be in the list.
                    var index = Configurator.Config.Users.IndexOf(currentUser);
                    if (currentUser == null)
                    {
                        // Answering Yes falls to the end of the loop body and shows the dialog
                        // again; No stops with a false result.
                        if (MessageBox.Show(userDoesntExistMsg, errorMsg, MessageBoxButton.YesNo, 
                            MessageBoxImage.Exclamation) == MessageBoxResult.No)
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (currentUser.Password != enterWindow.UserPassword)
                        {
                            if (MessageBox.Show(invalidPasswordMsg, errorMsg, MessageBoxButton.YesNo,
                                MessageBoxImage.Exclamation) == MessageBoxResult.No)
                            {
                                break;
                            }
                            // Yes restarts the loop with a new dialog.
                            continue;
                        }
                        else
                        {
                            // IsAdminMode is set only here; a failed attempt leaves it as it was.
                            IsAdminMode = currentUser.Admin;
                            // Updates the stored list entry at the position found above.
                            Configurator.Config.Users[index].SavePassword = enterWindow.SelectedUser.SavePassword;
                            result = true;
                            break;
                        }
                    }
                }
                else
                {
                    break;
                }
            }
            return result;
        }
        #endregion
    }
}
