using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using BQuiz.Entities;
using BQuiz.WPF.ViewModels.Base;
using BQuiz.Game;
using System.Threading;
using BQuiz.ToolsLibrary;

namespace BQuiz.WPF.ViewModels
{
    /// <summary>
    /// Represents the ViewModel for the view that prompts the user to press the key of an answer as the right answer
    /// </summary>
    public class VMRespondQuestion : VMBase
    {
        #region Private members

        /// <summary>
        /// The maximum amount of answers for a question
        /// </summary>
        private const int MaxAnswers = 4;

        /// <summary>
        /// The command to execute when the user presses an answer button
        /// </summary>
        private RelayCommand<string> _cmdAnswer;

        /// <summary>
        /// The title for this round
        /// </summary>
        private string _rountTitle;

        /// <summary>
        /// The title for the category
        /// </summary>
        private string _categoryTitle;

        /// <summary>
        /// The user's name
        /// </summary>
        private string _playerTitle;

        /// <summary>
        /// The list of players
        /// </summary>
        private List<MatchPlayer> _playerList;

        /// <summary>
        /// The list of possible answers
        /// </summary>
        private List<Tuple<char, QuestionAnswer>> _answerList;

        /// <summary>
        /// The index of the chosen answer
        /// </summary>
        private Nullable<int> _chosenAnswerIndex;

        /// <summary>
        /// Flag that determines if a player has been selected
        /// </summary>
        private bool _playerSelected;

        /// <summary>
        /// The current player
        /// </summary>
        private MatchPlayer _currentPlayer;

        /// <summary>
        /// The question to be answered
        /// </summary>
        private Question _question;

        /// <summary>
        /// The amount of points for the question
        /// </summary>
        private int _questionPoints;

        /// <summary>
        /// The points shown as a string
        /// </summary>
        private string _questionPointsString;

        /// <summary>
        /// The amount of time left to answer the question
        /// </summary>
        private int _timerSecondsLeft;

        /// <summary>
        /// The unit of time to display in the UI (i.e. second or seconds)
        /// </summary>
        private string _timerSecondsLeftUnit;

        /// <summary>
        /// The status of the question (Answered, unanswered, etc.)
        /// </summary>
        private QuestionStatusEnum _questionStatus;

        /// <summary>
        /// The question status shown as a string
        /// </summary>
        private string _questionStatusString;

        /// <summary>
        /// A list of answers that have been replace by hints
        /// </summary>
        private List<QuestionAnswer> _hintedAnswers;

        /// <summary>
        /// A list of wrongful answers
        /// </summary>
        private List<QuestionAnswer> _wrongAnswers;

        /// <summary>
        /// The letter of the answer entered by the user
        /// </summary>
        private string _userAnswer;

        /// <summary>
        /// Determines if a player can answer
        /// </summary>
        private bool _canAnswer;

        /// <summary>
        /// Determines if the view for the Explanation must be displayed
        /// </summary>
        private bool _viewExplanation;

        private GameMatch _gameMatch;

        private GameSettings _gameSettings;

        //Status of each answer
        private AnswerStatusEnum[] _answerStatus = new AnswerStatusEnum[MaxAnswers];

        /// <summary>
        /// Token source used to cancel the timer
        /// </summary>
        private CancellationTokenSource _timerTokenSource;

        private RoundQuestion _roundQuestion;

        private int _numerOfAttempts;

        #endregion

        /// <summary>
        /// Reads the three navigation parameters by position: settings, match, then round question.
        /// A different order or count fails the casts or the indexing, and RefreshAll, which runs
        /// last, depends on all three.
        /// </summary>
        public override void ParametersLoaded()
        {
            //Get parameters
            this._gameSettings = (GameSettings)base.Parameters[0];
            this._gameMatch = (GameMatch)base.Parameters[1];
            this._roundQuestion = (RoundQuestion)base.Parameters[2];

            //Initializing lists
            this._hintedAnswers = new List<QuestionAnswer>();
            this._wrongAnswers = new List<QuestionAnswer>();

            // Every answer slot starts as Available each time the screen is loaded, so no Correct
            // or Incorrect marks carry over from earlier state.
            for (var i = 0; i < MaxAnswers; i++)
            {
                this._answerStatus[i] = AnswerStatusEnum.Available;
            }

            RefreshAll();
        }

        /// <summary>
        /// The status of the possible answers for a question
        /// </summary>
        public enum AnswerStatusEnum
        {
            /// <summary>
            /// The values start at 1, so a zero-initialised element matches none of these members
            /// until ParametersLoaded fills the array.
            /// </summary>
            Available = 1,
            Disabled = 2,
            Correct = 3,
            Incorrect = 4
        }

        /// <summary>
        /// UnAnswered is the default (zero) value, so a fresh view model already reads as
        /// unanswered.
        /// </summary>
        public enum QuestionStatusEnum
        {
            UnAnswered,
            Correct,
            Incorrect,
            TimedOut
        }

        /// <summary>
        /// Selects which timeout handler runs. ReadQuestion ends the question with no player, while
        /// AnswerQuestion ends it for the current player.
        /// </summary>
        private enum TimerModes
        {
            ReadQuestion = 1,
            AnswerQuestion = 2
        }

        #region Constructors

        /// <summary>
        /// Constructor for the ViewModel
        /// </summary>
        public VMRespondQuestion()
        {
            // Sample data for the designer only. At run time the screen is filled from the
            // navigation parameters in ParametersLoaded.
            if (this.IsInDesignMode)
            {
                this.PlayerList = new List<MatchPlayer>()
                {
                    new MatchPlayer()
                    {
                        Player = new Player()
                        {
                            Id = 1,
                            Name = "Player 1",
                            Level = 1,
                            ChallengeKey = 'A'
                        },
                        Score = 0
                    },
                    new MatchPlayer()
                    {
                        Player = new Player()
                        {
                            Id = 2,
                            Name = "Player 2",
                            Level = 1,
                            ChallengeKey = 'B'
                        },
                        Score = 0
                    },
                    new MatchPlayer()
                    {
                        Player = new Player()
                        {
                            Id = 2,
                            Name = "Player 3",
                            Level = 1,
                            ChallengeKey = 'C'
                        },
                        Score = 0
                    }
                };
                this.RoundTitle = string.Format("Round {0}", 1);
                this.CategoryTitle = "Test Category 2";

                this.CurrentPlayer = this.PlayerList[2];

                this.Question = new Question()
                {
                    Description = "This is the question..." +
                                  "This is the question..." +
                                  "This is the question..." +
                                  "This is the question..." +
                                  "This is the question..." +
                                  "This is the question...",
                    Explanation = "This is the explanation..." +
                                  "This is the explanation..." +
                                  "This is the explanation..." +
                                  "This is the explanation..."
                };
                this.QuestionPoints = 50;
                this.TimerSecondsLeft = 0;
                this.AnswerList = new List<Tuple<char, QuestionAnswer>>()
                {
                    new Tuple<char, QuestionAnswer>('A', new QuestionAnswer()
                        {
                            Answer = "Test answer 1"
                        }),
                    new Tuple<char, QuestionAnswer>('B', new QuestionAnswer()
                        {
                            Answer = "Test answer 2 Test answer 2Test answer 2Test answer 2" + 
                            "Test answer 2Test answer 2Test answer 2Test answer 2" +
                            "Test answer 2Test answer 2Test answer 2Test answer 2" +
                            "Test answer 2Test answer 2Test answer 2Test answer 2" +
                            "Test answer 2Test answer 2Test answer 2Test answer 2" + 
                            "Test answer 2Test answer 2Test answer 2Test answer 2" + 
                            "Test answer 2Test answer 2Test answer 2Test answer 2" + 
                            "Test answer 2Test answer 2Test answer 2Test answer 2" + 
                            "Test answer 2Test answer 2Test answer 2Test answer 2" + 
                            "Test answer 2Test answer 2Test answer 2Test answer 2" + 
                            "Test answer 2"
                        }),
                    new Tuple<char, QuestionAnswer>('C', new QuestionAnswer()
                        {
                            Answer = "Test answer 3",
                            IsCorrect = true
                        }),
                    new Tuple<char, QuestionAnswer>('D', new QuestionAnswer()
                        {
                            Answer = "Test answer 4"
                        })
                };

                this.AnswerStatus[0] = AnswerStatusEnum.Disabled;
                this.AnswerStatus[1] = AnswerStatusEnum.Available;
                this.AnswerStatus[2] = AnswerStatusEnum.Correct;
                this.AnswerStatus[3] = AnswerStatusEnum.Incorrect;

                this.QuestionStatus = QuestionStatusEnum.Correct;
                this.TimerSecondsLeft = 5;
                this.ChosenAnswerIndex = 2;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// The command to execute when the user presses an answer button
        /// </summary>
        public RelayCommand<string> CmdAnswer
        {
            get
            {
                // The button's command parameter must be a string holding an integer index, since
                // int.Parse throws on anything else. The command is created once and cached.
                return this._cmdAnswer ??
                       (this._cmdAnswer = new RelayCommand<string>(x => AnswerChosen(int.Parse(x)), x => CanChoose(int.Parse(x))));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The title for this round
        /// </summary>
        public string RoundTitle
        {
            get { return this._rountTitle; }
            set
            {
                this._rountTitle = value;
                RaisePropertyChanged(() => this.RoundTitle);
            }
        }

        /// <summary>
        /// The title for the category
        /// </summary>
        public string CategoryTitle
        {
            get { return this._categoryTitle; }
            set
            {
                this._categoryTitle = value;
                RaisePropertyChanged(() => this.CategoryTitle);
            }
        }

        /// <summary>
        /// The user's name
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
        /// The list of players
        /// </summary>
        public List<MatchPlayer> PlayerList
        {
            get { return this._playerList; }
            set
            {
                this._playerList = value;
                RaisePropertyChanged(() => this.PlayerList);
            }
        }

        /// <summary>
        /// The list of possible answers
        /// </summary>
        public List<Tuple<char, QuestionAnswer>> AnswerList
        {
            get { return this._answerList; }
            set
            {
                this._answerList = value;
                RaisePropertyChanged(() => this.AnswerList);
            }
        }

        /// <summary>
        /// The index of the chosen answer
        /// </summary>
        public Nullable<int> ChosenAnswerIndex
        {
            get { return this._chosenAnswerIndex; }
            set
            {
                this._chosenAnswerIndex = value;
                RaisePropertyChanged(() => this.ChosenAnswerIndex);
            }
        }

        /// <summary>
        /// Flag that determines if a player has been selected
        /// </summary>
        public bool PlayerSelected
        {
            get { return this._playerSelected; }
            set
            {
                this._playerSelected = value;
                RaisePropertyChanged(() => this.PlayerSelected);
            }
        }

        /// <summary>
        /// The current player
        /// </summary>
        public MatchPlayer CurrentPlayer
        {
            get
            {
                return _currentPlayer;
            }
            set
            {
                // PlayerSelected and PlayerTitle are updated before the backing field, so bindings
                // on them see the new state when CurrentPlayer changes. A null value shows the
                // prompt to press a key.
                this.PlayerSelected = (value != null);
                this.PlayerTitle = this.PlayerSelected ? string.Format("{0}'s turn...", value.Player.Name) : "Press your key to answer...";

                this._currentPlayer = value;
                RaisePropertyChanged(() => this.CurrentPlayer);
            }
        }

        /// <summary>
        /// The question to answer
        /// </summary>
        public Question Question
        {
            get { return this._question; }
            set
            {
                this._question = value;
                RaisePropertyChanged(() => this.Question);
            }
        }

        /// <summary>
        /// The amount of points for the question
        /// </summary>
        public int QuestionPoints
        {
            get { return this._questionPoints; }
            set
            {
                this._questionPoints = value;
                this.QuestionPointsString = string.Format("{0} points", value);
                RaisePropertyChanged(() => this.QuestionPoints);
            }
        }

        /// <summary>
        /// The points shown as a string
        /// </summary>
        public string QuestionPointsString
        {
            get { return this._questionPointsString; }
            set
            {
                this._questionPointsString = value;
                RaisePropertyChanged(() => this.QuestionPointsString);
            }
        }

        /// <summary>
        /// The number of seconds left to answer the question
        /// </summary>
        public int TimerSecondsLeft
        {
            get
            {
                return this._timerSecondsLeft;
            }
            set
            {
                this._timerSecondsLeft = value;
                // Only exactly 1 takes the singular. For example, 0 shows "0 seconds" and 1 shows
                // "1 second".
                this.TimerSecondsLeftUnit = (value == 1) ? "second" : "seconds";
                RaisePropertyChanged(() => this.TimerSecondsLeft);
            }
        }

        /// <summary>
        /// The unit of time to display in the UI (i.e. second or seconds)
        /// </summary>
        public string TimerSecondsLeftUnit
        {
            get { return this._timerSecondsLeftUnit; }
            set
            {
                this._timerSecondsLeftUnit = value;
                RaisePropertyChanged(() => this.TimerSecondsLeftUnit);
            }
        }

        /// <summary>
        /// The status of the question (Answered, unanswered, etc.)
        /// </summary>
        public QuestionStatusEnum QuestionStatus
        {
            get { return this._questionStatus; }
            set
            {
                this._questionStatus = value;
                // Every status maps to its display text here, so setting QuestionStatus is enough
                // to update QuestionStatusString.
                switch (_questionStatus)
                {
                    case QuestionStatusEnum.UnAnswered:
                        this.QuestionStatusString = string.Empty;
                        break;
                    case QuestionStatusEnum.Correct:
                        this.QuestionStatusString = "Correct!";
                        break;
                    case QuestionStatusEnum.Incorrect:
                        this.QuestionStatusString = "Incorrect!";
                        break;
                    case QuestionStatusEnum.TimedOut:
                        this.QuestionStatusString = "Timeout!";
                        break;
                }
                RaisePropertyChanged(() => this.QuestionStatus);
            }
        }

        /// <summary>
        /// The question status shown as a string
        /// </summary>
        public string QuestionStatusString
        {
            get { return this._questionStatusString; }
            set
            {
                this._questionStatusString = value;
                RaisePropertyChanged(() => this.QuestionStatusString);
            }
        }

        /// <summary>
        /// A list of answers that have been replace by hints
        /// </summary>
        public List<QuestionAnswer> HintedAnswers
        {
            get { return this._hintedAnswers; }
            set
            {
                this._hintedAnswers = value;
                RaisePropertyChanged(() => this.HintedAnswers);
            }
        }

        /// <summary>
        /// A list of wrongful answers
        /// </summary>
        public List<QuestionAnswer> WrongAnswers
        {
            get { return this._wrongAnswers; }
            set
            {
                this._wrongAnswers = value;
                RaisePropertyChanged(() => this.WrongAnswers);
            }
        }

        /// <summary>
        /// The user enters the letter of the answer directly
        /// </summary>
        public string UserAnswer
        {
            get { return this._userAnswer; }
            set
            {
                // Only the first character of the text is used, upper-cased so that "c" and "C"
                // pick the same answer. Text that is empty, blank or does not start with a letter
                // is cleared instead of kept.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    var letter = value.ToUpper().ToCharArray()[0];
                    if (char.IsLetter(letter))
                    {
                        this._userAnswer = value;
                        // The letter is passed as a char, so this calls the letter-lookup overload
                        // and not the index overload.
                        AnswerChosen(letter);
                    }
                    else
                    {
                        this._userAnswer = string.Empty;
                    }
                }
                else
                {
                    this._userAnswer = string.Empty;
                }

                RaisePropertyChanged(() => this.UserAnswer);
            }
        }

        /// <summary>
        /// The status of the possible answers for a question
        /// </summary>
        public AnswerStatusEnum[] AnswerStatus
        {
            get { return this._answerStatus; }
            set
            {
                this._answerStatus = value;
                RaisePropertyChanged(() => this.AnswerStatus);
            }
        }

        /// <summary>
        /// Determines if the player can answer the question
        /// </summary>
        public bool CanAnswer
        {
            get { return this._canAnswer; }
            set
            {
                this._canAnswer = value;
                RaisePropertyChanged(() => this.CanAnswer);
            }
        }

        /// <summary>
        /// Determines if the view for the Explanation must be displayed
        /// </summary>
        public bool ViewExplanation
        {
            get { return this._viewExplanation; }
            set
            {
                this._viewExplanation = value;
                RaisePropertyChanged(() => this.ViewExplanation);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Fills the screen for a new question and resets the attempt count and explanation flag.
        /// In multiplayer mode the read phase runs first with answering disabled. In other modes
        /// the current player is set and the answer countdown starts right away.
        /// </summary>
        private void RefreshAll()
        {   
            //Action that starts the countdown
            Action startAction;

            this.RoundTitle = string.Format("Round {0} of {1}", this._gameMatch.RoundNumber, this._gameSettings.NumberOfRounds);
            // The category name is looked up from the current round's category list, not stored on
            // the question itself.
            this.CategoryTitle = string.Format("Category: {0}", this._roundQuestion.GetCategoryName(this._gameMatch.CurrentRound.CategoryList));

            // Only the MeVsAi game type names the current player here. In non-multiplayer modes,
            // setting CurrentPlayer further down replaces this title again.
            this.PlayerTitle = (this._gameSettings.GameType == GameTypes.MeVsAi) ? 
                                string.Format("{0}'s turn", this._gameMatch.CurrentPlayer.Player.Name) : 
                                string.Format("Choose a question");
            this.Question = this._roundQuestion.Question;
            this.QuestionPoints = this._roundQuestion.Value;
            this.AnswerList = this._roundQuestion.Answers;
            this.QuestionStatus = QuestionStatusEnum.UnAnswered;
            
            this._numerOfAttempts = 0;
            this.ViewExplanation = false;
            
            if (this._gameSettings.GameType == GameTypes.FirstToPush)
            {
                this.PlayerList = this._gameMatch.PlayerList;
                this.PlayerSelected = false;

                startAction = () =>
                {
                    StartAttemptToRead();                    
                };
            }
            else
            {
                // With no player list, no one buzzes in, and the match's current player answers
                // every attempt.
                this.PlayerList = null;
                this.PlayerSelected = true;
                this.CurrentPlayer = this._gameMatch.CurrentPlayer;
                
                startAction = () =>
                {
                    StartAttemptToAnswer();
                };
            }


            //Start the countdown after one second
            Tools.DelayExecution(1, startAction);
        }


        /// <summary>
        /// Determines if the button for a certain answer can be pressed
        /// </summary>
        /// <param name="pos">The position of the answer to choose</param>
        /// <returns>True if answer can be chosen, false if not</returns>
        private bool CanChoose(int pos)
        {
            return true;
        }

        /// <summary>
        /// Maps a typed letter to an answer position by comparing it with each answer's letter,
        /// checking up to MaxNumberOfAnswers entries. This count must not exceed the number of
        /// answers in the list, or the indexing throws.
        /// </summary>
        private void AnswerChosen(char key)
        {
            for (var i = 0; i < this._gameSettings.MaxNumberOfAnswers; i++)
            {
                if (this._answerList[i].Item1 == key)
                {
                    AnswerChosen(i);
                    return;
                }
            }

            //If user enters wrong answer discard it
            this._userAnswer = string.Empty;
            RaisePropertyChanged(() => this.UserAnswer);
        }

        /// <summary>
        /// Updates the selected answer
        /// </summary>
        /// <param name="pos">The position of the answer to choose</param>
        private void AnswerChosen(int pos)
        {
            // Each choice counts as an attempt before it is checked. The count is what is compared
            // with MaxTriesPerQuestion and what is reported as NumberOfTries.
            this._numerOfAttempts++;

            this.ChosenAnswerIndex = pos;
            QuestionAnswer answer = this._roundQuestion.Answers[pos].Item2;

            if (answer.IsCorrect)
            {
                // The timer is stopped before the result is shown so that a timeout cannot fire
                // after a correct answer.
                StopTimer();
                // The array is changed in place, so the property setter never runs.
                // PropertyChanged is raised by hand so the bindings refresh.
                this.AnswerStatus[pos] = VMRespondQuestion.AnswerStatusEnum.Correct;
                RaisePropertyChanged(() => this.AnswerStatus);

                CorrectAnswerChosen();
            }
            else
            {
                //If user enters wrong answer discard it
                this._userAnswer = string.Empty;
                RaisePropertyChanged(() => this.UserAnswer);

                this.AnswerStatus[pos] = VMRespondQuestion.AnswerStatusEnum.Incorrect;
                RaisePropertyChanged(() => this.AnswerStatus);


                WrongAnswerChosen(answer);
            }
        }

        private void StartAttemptToRead()
        {
            this.CanAnswer = false;
            StartTimer(this._gameSettings.TimeToReadQuestion, TimerModes.ReadQuestion);
        }

        private void StartAttemptToAnswer()
        {
            this.CanAnswer = true;
            StartTimer(this._gameSettings.TimeToAnswerQuestion, TimerModes.AnswerQuestion);
        }

        /// <summary>
        /// The wrong answer is recorded on every try. Only when the attempts reach
        /// MaxTriesPerQuestion does the question end: answering is disabled, the explanation is
        /// shown if there is one, the timer stops, and the view closes five seconds later with a
        /// failed result.
        /// </summary>
        private void WrongAnswerChosen(QuestionAnswer answer)
        {
            this.WrongAnswers.Add(answer);

            if (this._numerOfAttempts >= this._gameSettings.MaxTriesPerQuestion)
            {
                this.CanAnswer = false;
                this.QuestionStatus = QuestionStatusEnum.Incorrect;
                this.ViewExplanation = !string.IsNullOrWhiteSpace(this.Question.Explanation);

                StopTimer();

                //Will close after 5 seconds
                Tools.DelayExecution(5, () =>
                {
                    //Wrong answer result
                    RoundQuestionResult wrongAnswerResult = new RoundQuestionResult()
                    {
                        Player = this._currentPlayer,
                        IsCorrect = false,
                        NumberOfTries = this._numerOfAttempts,
                        RoundQuestion = this._roundQuestion,
                        UsedHint = this._hintedAnswers.Any()
                    };

                    CloseView(true, wrongAnswerResult);
                });
            }
        }

        /// <summary>
        /// The answer phase ran out. The result is reported against the current player with the
        /// attempts used so far, and the view closes after five seconds.
        /// </summary>
        private void AnswerTimeOut()
        {
            this.QuestionStatus = QuestionStatusEnum.TimedOut;
            this.CanAnswer = false;

            //Will close after 5 seconds
            Tools.DelayExecution(5, () =>
            {
                //Wrong answer result
                RoundQuestionResult wrongAnswerResult = new RoundQuestionResult()
                {
                    Player = this._currentPlayer,
                    IsCorrect = false,
                    NumberOfTries = this._numerOfAttempts,
                    RoundQuestion = this._roundQuestion,
                    UsedHint = this._hintedAnswers.Any()
                };

                CloseView(true, wrongAnswerResult);
            });
        }

        /// <summary>
        /// No one buzzed in during the read phase. The result has no player, zero tries and no hint
        /// use.
        /// </summary>
        private void ReadTimeOut()
        {
            this.QuestionStatus = QuestionStatusEnum.TimedOut;            

            //Will close after 5 seconds
            Tools.DelayExecution(5, () =>
            {
                //Wrong answer result
                RoundQuestionResult wrongAnswerResult = new RoundQuestionResult()
                {
                    Player = null,
                    IsCorrect = false,
                    NumberOfTries = 0,
                    RoundQuestion = this._roundQuestion,
                    UsedHint = false
                };

                CloseView(true, wrongAnswerResult);
            });
        }

        /// <summary>
        /// Shows the explanation only when it is not blank, then closes after five seconds with a
        /// correct result for the current player.
        /// </summary>
        private void CorrectAnswerChosen()
        {
            this.QuestionStatus = QuestionStatusEnum.Correct;
            this.ViewExplanation = !string.IsNullOrWhiteSpace(this.Question.Explanation);
            this.CanAnswer = false;

            //Will close after 5 seconds
            Tools.DelayExecution(5, () =>
            {
                //Return correct answer result
                RoundQuestionResult rightAnswerResult = new RoundQuestionResult()
                {
                    Player = this._currentPlayer,
                    IsCorrect = true,
                    NumberOfTries = this._numerOfAttempts,
                    RoundQuestion = this._roundQuestion,
                    UsedHint = this._hintedAnswers.Any()
                };

                CloseView(true, rightAnswerResult);
            });
        }

        /// <summary>
        /// The mode is saved before the countdown starts because TimeOut reads it to choose a
        /// handler. The new token source replaces the old one, and StopTimer cancels it.
        /// </summary>
        private void StartTimer(int seconds, TimerModes timerMode)
        {
            _timerMode = timerMode;

            Action<int> updateTime = (x) =>
            {
                this.TimerSecondsLeft = x;
            };

            Action timeOut = () =>
            {
                TimeOut();
            };

            this._timerTokenSource = Tools.StartCountDown(TimeSpan.FromSeconds(seconds), updateTime, timeOut);
        }

        private void StopTimer()
        {
            this.TimerSecondsLeft = 0;
            // Cancelling the token is what stops the countdown. Setting the seconds to 0 first
            // only clears the display.
            this._timerTokenSource.Cancel();
        }

        private TimerModes _timerMode;
        private void TimeOut()
        {
            if (_timerMode == TimerModes.AnswerQuestion)
            {
                AnswerTimeOut();
            }
            else
            {                
                ReadTimeOut();
            }            
        }
        #endregion
    }
}
