/*
 * Holds one player's name and score for binding, and each setter stores its value before raising
 * change notification so that bound views show it.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Effects;

namespace BQuiz.WPF.ViewModels
{
    public class LocalPlayerList : ObservableObject
    {
        private string _name;
        private int _score;

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
                // Raised even when the new value equals the old one, since no equality check is
                // made.
                RaisePropertyChanged(() => Name);
            }
        }

        public int Score
        {
            get
            {
                return _score;
            }

            set
            {
                _score = value;
                RaisePropertyChanged(() => Score);
            }
        }
    }
}
