using System.Windows;
using System.Windows.Controls;
using System;

namespace BQuiz.WPF.Views
{
    /// <summary>
    /// Interaction logic for RespondQuestion.xaml
    /// </summary>
    public partial class RespondQuestion : Window
    {
        public RespondQuestion()
        {
            InitializeComponent();
        }

        private void FocusUserAnswer()
        {
            Action a = () => {
                tbUserAnswer.Focus();
            };
            // Focus must be set on the window's UI thread, and Invoke blocks the caller until it
            // has run.
            this.Dispatcher.Invoke(a, null);
        }
    }
}
