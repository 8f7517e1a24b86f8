using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;
using BQuiz.WPF.ViewModels.Base;
using BQuiz.WPF.Messages.Base;
using GalaSoft.MvvmLight.Messaging;
using BQuiz.WPF.Messages;
using System.Diagnostics;
using System.Windows.Navigation;

namespace BQuiz.WPF.Views
{
    /// <summary>
    /// Interaction logic for GameSetup.xaml
    /// </summary>
    public partial class GameSetup : Window
    {
        #region Constructor
        public GameSetup()
        {
            InitializeComponent();
            //register to listen for window messages
            Messenger.Default.Register<Message>(this, (message) => ReceiveWindowMessage(message));
        }
        #endregion

        #region Listener for Window Messages from the ViewModel
        /// <summary>
        /// Listener to open message from ViewModel
        /// </summary>
        /// <param name="message">
        /// The Message defines the window to open and if it should be modal.
        /// The message may also contain a function to invoke to provide a way
        /// to return a value from the window 'opened'.
        /// </param>
        private object ReceiveWindowMessage(Message message)
        {
            //get the window type defined by the message.View type
            var type = ViewMapping.mapping[message.View];
            //create the window
            var window = (Window)Activator.CreateInstance(type);
            //assign the ViewModel properties from Message.Parameters
            //if the window's DataContext implments VMBase
            var viewModel = window.DataContext as VMBase;
            // Parameters are passed only when the message carries some, and then the window's
            // DataContext must derive from VMBase.
            if (message.Parameters != null)
            {
                if (viewModel == null) throw new InvalidOperationException(String.Format("The {0} view must use VMBase", message.View));
                viewModel.Parameters = message.Parameters;
            }
            // The result callback runs only after a modal window closes with DialogResult true and
            // its view model has a non-null ResultValue. Modeless windows never return a value.
            if (message.Modal)
            {
                //show the window as modal dialog
                window.ShowDialog();
                //if the viewModel.ResultValue != null && Message has a return function 
                //invoke the function passing in the result from the View
                if (window.DialogResult == true && message.Return != null && viewModel != null && viewModel.ResultValue != null) message.Return(viewModel.ResultValue);
            }
            else
            {
                //show as modeless
                window.Show();
            }
            return null;
        }

        #endregion

        #region Hyperlink clicked
        /// <summary>
        /// Method to handle click on hyperlink textblock to open the link in the default browser
        /// </summary>
        /// <param name="sender">Object called</param>
        /// <param name="e">Navigation event info</param>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Opens the link with the shell's default handler, usually the browser. Marking the
            // event handled stops the hosting frame from navigating to it as well.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        #endregion
    }    
}
