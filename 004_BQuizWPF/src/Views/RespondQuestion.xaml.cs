using System.Windows;
using System.Windows.Controls;
using System;
using System.ComponentModel;
using BQuiz.WPF.ViewModels;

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
            ((VMRespondQuestion)this.DataContext).PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Focuses the answer box when the player may answer, and closes the window with the view
        /// model's DialogResult when it calls CloseView. Both come from timer threads.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var viewModel = (VMRespondQuestion)sender;

            if (e.PropertyName == "CanAnswer" && viewModel.CanAnswer)
            {
                FocusUserAnswer();
            }
            else if (e.PropertyName == "DialogResult")
            {
                Action close = () => {
                    this.DialogResult = viewModel.DialogResult;
                };
                this.Dispatcher.Invoke(close, null);
            }
        }

        private void FocusUserAnswer()
        {
            Action focus = () => {
                tbUserAnswer.Focus();
            };
            // Focus must be set on the window's UI thread, and Invoke blocks the caller until it
            // has run.
            this.Dispatcher.Invoke(focus, null);
        }
    }
}
