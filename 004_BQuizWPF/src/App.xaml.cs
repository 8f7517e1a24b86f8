using System.Windows;

namespace BQuiz.WPF
{
    /// <summary>
    /// Interaction logic for App.xaml: the program starts on the GameSetup window, which listens
    /// for the messages that open every other view
    /// </summary>
    public partial class App : Application
    {
    }
}
