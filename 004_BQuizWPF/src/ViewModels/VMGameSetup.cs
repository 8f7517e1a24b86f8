/*
 * Holds the game-setup form state for data binding: each option has a list of allowed values and a
 * selected value, and every setter raises a property-change notification so the view refreshes.
 * The constructor fills the lists with fixed choices, selects the first entry of each and seeds
 * two players. The start command is enabled only while the player list is non-empty. Running it
 * copies the current selections into a GameSettings and asks, through MessageFactory, for the
 * modal Round view, disabling this view around that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BQuiz.Entities;
using BQuiz.Game;
using BQuiz.WPF.Messages;
using BQuiz.WPF.ViewModels.Base;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace BQuiz.WPF.ViewModels
{
    public class VMGameSetup : VMBase
    {
        /// <summary>
        /// Passed as the same list object into GameSettings.PlayerList; the start command's
        /// CanExecute reads it.
        /// </summary>
        private List<Player> _playerList;
        /// <summary>
        /// Each entry pairs a game type with its display text; StartGame reads only Item1 of the
        /// selected entry.
        /// </summary>
        private List<Tuple<GameTypes, string>> _gameTypeList;
        private Tuple<GameTypes, string> _selectedGameType;
        /// <summary>
        /// Each list holds the choices offered to the user, and the matching Selected int holds the
        /// chosen value, which the constructor sets to the list's first entry.
        /// </summary>
        private List<int> _numberOfRoundsList;
        private int _selectedNumberOfRounds;
        private List<int> _questionsPerRoundList;
        private int _selectedQuestionsPerRound;
        private List<int> _timeToReadQuestionList;
        private int _selectedTimeToReadQuestion;
        private List<int> _timeToAnswerQuestionList;
        private int _selectedTimeToAnswerQuestion;
        private List<int> _numberOfTriesList;
        private int _selectedNumberOfTries;
        /// <summary>
        /// These three flags have no list of choices; they start false, and the constructor then
        /// sets only HintsAvailable to true.
        /// </summary>
        private bool _penaltyWrongAnswer;
        private bool _hintsAvailable;
        private bool _hintsCostPoints;
        
        public List<Player> PlayerList
        {
            get
            {
                return _playerList;
            }
            set
            {
                _playerList = value;
                // Setters here raise the notification on every assignment, even when the new value
                // equals the old one.
                RaisePropertyChanged(() => this.PlayerList);
            }
        }
        public List<Tuple<GameTypes, string>> GameTypeList
        {
            get
            {
                return _gameTypeList;
            }
            set
            {
                _gameTypeList = value;
                RaisePropertyChanged(() => this.GameTypeList);
            }
        }
        public Tuple<GameTypes, string> SelectedGameType
        {
            get
            {
                return _selectedGameType;
            }
            set
            {
                _selectedGameType = value;
                RaisePropertyChanged(() => this.SelectedGameType);
            }
        }
        public List<int> NumberOfRoundsList
        {
            get
            {
                return _numberOfRoundsList;
            }
            set
            {
                _numberOfRoundsList = value;
                RaisePropertyChanged(() => this.NumberOfRoundsList);
            }
        }
        public int SelectedNumberOfRounds
        {
            get
            {
                return _selectedNumberOfRounds;
            }
            set
            {
                _selectedNumberOfRounds = value;
                RaisePropertyChanged(() => this.SelectedNumberOfRounds);
            }
        }
        public List<int> QuestionsPerRoundList
        {
            get
            {
                return _questionsPerRoundList;
            }
            set
            {
                _questionsPerRoundList = value;
                RaisePropertyChanged(() => this.QuestionsPerRoundList);
            }
        }
        public int SelectedQuestionsPerRound
        {
            get
            {
                return _selectedQuestionsPerRound;
            }
            set
            {
                _selectedQuestionsPerRound = value;
                RaisePropertyChanged(() => this.SelectedQuestionsPerRound);
            }
        }
        public List<int> TimeToReadQuestionList
        {
            get
            {
                return _timeToReadQuestionList;
            }
            set
            {
                _timeToReadQuestionList = value;
                RaisePropertyChanged(() => this.TimeToReadQuestionList);
            }
        }
        public int SelectedTimeToReadQuestion
        {
            get
            {
                return _selectedTimeToReadQuestion;
            }
            set
            {
                _selectedTimeToReadQuestion = value;
                RaisePropertyChanged(() => this.SelectedTimeToReadQuestion);
            }
        }
        public List<int> TimeToAnswerQuestionList
        {
            get
            {
                return _timeToAnswerQuestionList;
            }
            set
            {
                _timeToAnswerQuestionList = value;
                RaisePropertyChanged(() => this.TimeToAnswerQuestionList);
            }
        }
        public int SelectedTimeToAnswerQuestion
        {
            get
            {
                return _selectedTimeToAnswerQuestion;
            }
            set
            {
                _selectedTimeToAnswerQuestion = value;
                RaisePropertyChanged(() => this.SelectedTimeToAnswerQuestion);
            }
        }
        public List<int> NumberOfTriesList
        {
            get
            {
                return _numberOfTriesList;
            }
            set
            {
                _numberOfTriesList = value;
                RaisePropertyChanged(() => this.NumberOfTriesList);
            }
        }
        public int SelectedNumberOfTries
        {
            get
            {
                return _selectedNumberOfTries;
            }
            set
            {
                _selectedNumberOfTries = value;
                RaisePropertyChanged(() => this.SelectedNumberOfTries);
            }
        }
        public bool PenaltyWrongAnswer
        {
            get
            {
                return _penaltyWrongAnswer;
            }
            set
            {
                _penaltyWrongAnswer = value;
                RaisePropertyChanged(() => this.PenaltyWrongAnswer);
            }
        }
        public bool HintsAvailable
        {
            get
            {
                return _hintsAvailable;
            }
            set
            {
                _hintsAvailable = value;
                RaisePropertyChanged(() => this.HintsAvailable);
            }
        }
        public bool HintsCostPoints
        {
            get
            {
                return _hintsCostPoints;
            }
            set
            {
                _hintsCostPoints = value;
                RaisePropertyChanged(() => this.HintsCostPoints);
            }
        }
        /// <summary>
        /// Created lazily on first read and cached, so the binding gets the same command instance
        /// each time.
        /// </summary>
        private RelayCommand _cmdStartGame;
        public RelayCommand CmdStartGame
        {
            get
            {
                // CanExecute is true only when PlayerList is non-null and has at least one player.
                return _cmdStartGame ?? (_cmdStartGame = new RelayCommand(() => StartGame(), () => PlayerList != null && PlayerList.Any()));
            }
        }

        private void StartGame()
        {
            // Categories is left null and every other setting is copied from the current
            // selections. SelectedGameType must not be null here, or reading Item1 throws a
            // NullReferenceException.
            GameSettings gameSettings = new GameSettings()
            {
                Categories = null,
                GameType = SelectedGameType.Item1,
                NumberOfRounds = SelectedNumberOfRounds,
                QuestionsPerRound = SelectedQuestionsPerRound,
                TimeToReadQuestion = SelectedTimeToReadQuestion,
                TimeToAnswerQuestion = SelectedTimeToAnswerQuestion,
                MaxTriesPerQuestion = SelectedNumberOfTries,
                WrongAnswerPenalty = PenaltyWrongAnswer,
                AllowHints = HintsAvailable,
                HintsCostPoints = HintsCostPoints,
                PlayerList = PlayerList
            };
            // ViewEnabled is set directly, so IsBusy stays false. Because SendMessage catches
            // exceptions from recipients, the line that sets ViewEnabled back to true is reached
            // even if opening the Round view fails.
            ViewEnabled = false;
            MessageFactory.Round(gameSettings);
            ViewEnabled = true;
        }

        public VMGameSetup()
        {
            // Seeding two players makes the start command enabled from the start.
            PlayerList = new List<Player>()
            {
                new Player() { Id = 1, Name = "Player 1", Level = 1 },
                new Player() { Id = 2, Name = "Player 2", Level = 2 },
            };
            GameTypeList = new List<Tuple<GameTypes, string>>()
            {
                new Tuple<GameTypes, string>(GameTypes.Turns, "Turns")
            };
            // Each selection takes index 0 of its list, so the defaults are Turns, 1 round, 5
            // questions per round, 25 for both reading and answering time, and 1 try.
            SelectedGameType = GameTypeList[0];
            NumberOfRoundsList = new List<int>() { 1, 2, 3, 4, 5, 6 };
            SelectedNumberOfRounds = NumberOfRoundsList[0];
            QuestionsPerRoundList = new List<int>() { 5, 10, 15, 20 };
            SelectedQuestionsPerRound = QuestionsPerRoundList[0];
            TimeToReadQuestionList = new List<int>() { 25, 15, 10 };
            SelectedTimeToReadQuestion = TimeToReadQuestionList[0];
            TimeToAnswerQuestionList = new List<int>() { 25, 15, 10, 5 };
            SelectedTimeToAnswerQuestion = TimeToAnswerQuestionList[0];
            NumberOfTriesList = new List<int>() { 1, 2 };
            SelectedNumberOfTries = NumberOfTriesList[0];
            // PenaltyWrongAnswer and HintsCostPoints keep their default false.
            HintsAvailable = true;
        }

        /// <summary>
        /// Left empty because MessageFactory.GameSetup sends no parameters; assigning Parameters
        /// only stores the array.
        /// </summary>
        public override void ParametersLoaded()
        {

        }


    }
}
