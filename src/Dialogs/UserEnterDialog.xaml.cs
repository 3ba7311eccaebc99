/*
 * Login dialog: the caller passes the stored users, the user picks or types a name and enters a
 * password, and after the window closes the caller reads SelectedUser, UserPassword and
 * ModalResult.
 */
using LandaLix.Models;
using LandaLix.ViewModels;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LandaLix.Dialogs
{
    /// <summary>
    /// Interaction logic for UserEnterDialog.xaml
    /// </summary>
    public partial class UserEnterDialog : Window
    {
        public UserViewModel SelectedUser { get; private set; }
        public string UserPassword { get; private set; }
        /// <summary>
        /// Stays false when the window is closed any way other than the OK button, including the
        /// title-bar close.
        /// </summary>
        public bool ModalResult { get; private set; }

        public UserEnterDialog(List<UserModel> users)
        {
            InitializeComponent();
            UsersComboBox.ItemsSource = users;
        }

        private void UsersComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var user = UsersComboBox.SelectedItem as UserModel;
            // A stored password is filled in only for users flagged to keep it.
            if (user != null && user.SavePassword)
            {
                PasswordBox.Password = user.Password;
                SavePasswordCheckBox.IsChecked = true;
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Takes the combo box text, so a typed name that matches no stored user still produces
            // a result.
            SelectedUser = new UserViewModel(UsersComboBox.Text, SavePasswordCheckBox.IsChecked == true);
            UserPassword = PasswordBox.Password;
            ModalResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ModalResult = false;
            Close();
        }
    }
}
