using System.Collections.Generic;
using System.Linq;
using BQuiz.Game;
using BQuiz.WPF.Messages;
using BQuiz.WPF.ViewModels.Base;
using GalaSoft.MvvmLight.Command;

namespace BQuiz.WPF.ViewModels
{
    /// <summary>
    /// Represents the ViewModel for the round board: the players choose questions in turn until the
    /// match is over
    /// </summary>
    public class VMRound : VMBase
    {
        #region Private members

        /// <summary>
        /// The command to execute when the player chooses a question of the board
        /// </summary>
        private RelayCommand<RoundQuestion> _cmdChooseQuestion;

        /// <summary>
        /// The title for this round
        /// </summary>
        private string _roundTitle;

        /// <summary>
        /// Whose turn it is
        /// </summary>
        private string _playerTitle;

        /// <summary>
        /// The names of the categories of the board
        /// </summary>
        private List<string> _categoryList;

        /// <summary>
        /// The board: each category's questions in order of value, null where a slot is empty
        /// </summary>
        private RoundQuestion[] _questions;

        /// <summary>
        /// Every player's name and score
        /// </summary>
        private List<LocalPlayerList> _playerList;

        private GameSettings _gameSettings;

        private GameMatch _gameMatch;

        private bool _matchOver;

        #endregion

        /// <summary>
        /// Reads the match's settings, its one parameter, and starts the match with them.
        /// </summary>
        public override void ParametersLoaded()
        {
            this._gameSettings = (GameSettings)base.Parameters[0];
            this._gameMatch = new GameMatch(this._gameSettings);
            this._matchOver = false;

            RefreshAll();
        }

        #region Commands

        /// <summary>
        /// The command to execute when the player chooses a question of the board
        /// </summary>
        public RelayCommand<RoundQuestion> CmdChooseQuestion
        {
            get
            {
                return this._cmdChooseQuestion ??
                       (this._cmdChooseQuestion = new RelayCommand<RoundQuestion>(x => QuestionChosen(x), x => x != null && x.IsAvailable));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The title for this round
        /// </summary>
        public string RoundTitle
        {
            get { return this._roundTitle; }
            set
            {
                this._roundTitle = value;
                RaisePropertyChanged(() => this.RoundTitle);
            }
        }

        /// <summary>
        /// Whose turn it is
        /// </summary>
        public string PlayerTitle
        {
            get { return this._playerTitle; }
            set
            {
                this._playerTitle = value;
                RaisePropertyChanged(() => this.PlayerTitle);
            }
        }

        /// <summary>
        /// The names of the categories of the board
        /// </summary>
        public List<string> CategoryList
        {
            get { return this._categoryList; }
            set
            {
                this._categoryList = value;
                RaisePropertyChanged(() => this.CategoryList);
            }
        }

        /// <summary>
        /// The board: each category's questions in order of value, null where a slot is empty
        /// </summary>
        public RoundQuestion[] Questions
        {
            get { return this._questions; }
            set
            {
                this._questions = value;
                RaisePropertyChanged(() => this.Questions);
            }
        }

        /// <summary>
        /// Every player's name and score
        /// </summary>
        public List<LocalPlayerList> PlayerList
        {
            get { return this._playerList; }
            set
            {
                this._playerList = value;
                RaisePropertyChanged(() => this.PlayerList);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Marks the question as used, lets the current player answer it in its own view and hands
        /// the result to the match.
        /// </summary>
        private void QuestionChosen(RoundQuestion roundQuestion)
        {
            this._gameMatch.QuestionChosen(roundQuestion);

            var result = MessageFactory.RespondQuestion(this._gameSettings, this._gameMatch, roundQuestion);

            this._matchOver = this._gameMatch.HandleQuestionResult(result) == false;

            RefreshAll();
        }

        /// <summary>
        /// Shows the round, the turn, the board and the scores as the match has them now. Once the
        /// match is over the board is empty and only the final scores are left.
        /// </summary>
        private void RefreshAll()
        {
            if (this._matchOver)
            {
                this.RoundTitle = "The match is over";
                this.PlayerTitle = "Final scores";
            }
            else
            {
                this.RoundTitle = string.Format("Round {0} of {1}", this._gameMatch.RoundNumber, this._gameSettings.NumberOfRounds);
                this.PlayerTitle = string.Format("{0}'s turn", this._gameMatch.CurrentPlayer.Player.Name);
            }

            this.CategoryList = this._gameMatch.CurrentRound.CategoryList.Select(x => x.Description).ToList();
            this.Questions = this._gameMatch.CurrentQuestions;
            this.PlayerList = this._gameMatch.PlayerList
                                  .Select(x => new LocalPlayerList() { Name = x.Player.Name, Score = x.Score })
                                  .ToList();
        }

        #endregion
    }
}
