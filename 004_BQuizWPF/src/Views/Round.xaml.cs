using System.Windows;

namespace BQuiz.WPF.Views
{
    /// <summary>
    /// Interaction logic for Round.xaml
    /// </summary>
    public partial class Round : Window
    {
        public Round()
        {
            InitializeComponent();
        }
    }
}
