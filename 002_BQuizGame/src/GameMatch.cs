/*
 * Runs one quiz match. The constructor gives every configured player a zero score and builds all
 * rounds up front. Callers then loop: read CurrentQuestions and CurrentPlayer, mark a pick with
 * QuestionChosen, and pass the outcome to HandleQuestionResult, which scores it, moves to the next
 * round when enough questions are used and passes the turn on. The indexes _currentRound and
 * _currentPlayer and the _matchOver flag are the shared state; once the match ends, the question,
 * player and round-number getters return null or -1.
 */
using BQuiz.Entities;
using BQuiz.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BQuiz.Game
{
    public class GameMatch
    {
        private const Int32 PlayerInitialScore = 0;
        /// <summary>
        /// Percent of a question's value taken for a hint. Math.Round rounds halves to even, so a
        /// 10-point question costs 2 (from 2.5) and a 30-point one costs 8 (from 7.5).
        /// </summary>
        private const Int32 HintPenaltyProportion = 25;
        /// <summary>
        /// Each position inside a category adds this many points: the lowest-level question is
        /// worth 10, the next 20, up to 50 with five per category.
        /// </summary>
        private const Int32 QuestionValueMultiplier = 10;

        private GameSettings _gameSettings;
        
        private List<Round> _rounds { get; set; }
        public Int32 RoundNumber
        {
            get
            {
                return GetRoundNumber();
            }
        }
        
        public List<MatchPlayer> PlayerList { get; protected set; }
        
        public RoundQuestion[] CurrentQuestions
        {
            get
            {
                return GetCurrentQuestions();
            }
        }

        public MatchPlayer CurrentPlayer
        {
            get
            {
                return GetCurrentPlayer();
            }
        }

        public Round CurrentRound
        {
            get
            {
                // Unlike the other getters this ignores _matchOver; after the match ends the index
                // stays on the last round.
                return _rounds[_currentRound];
            }
        }

        private Int32 _currentRound;
        private Int32 _currentPlayer;
        private Boolean _matchOver;

        public GameMatch(GameSettings gameSettings)
        {
            _gameSettings = gameSettings;
            InitializePlayers();
            InitializeRounds();
        }

        private void InitializePlayers()
        {
            PlayerList = 
                _gameSettings.PlayerList
                    .Select(x => new MatchPlayer(){ Player = x, Score = PlayerInitialScore})
                    .ToList();

            _currentPlayer = 0;
        }

        private void InitializeRounds()
        {
            // Random categories are fetched only when none were chosen, and they are stored back
            // on the settings so every round and GetCurrentQuestions share one list.
            if (_gameSettings.Categories == null)
            {
                _gameSettings.Categories = CategoriesRepository.GetRandomCategories(_gameSettings.NumberOfCategories);
            }

            _rounds = new List<Round>();

            // Each round asks for a minimum level one above the last, so round 3 uses level 3.
            Int32 questionLevel = 1;

            for (Int32 i=0; i<_gameSettings.NumberOfRounds; i++)
            {
                _rounds.Add(
                    new Round(
                        roundNumber: i + 1,
                        categories: _gameSettings.Categories,
                        numberOfQuestionsPerCategory: _gameSettings.NumberOfQuestionsPerCategory,
                        questionLevel: questionLevel,
                        numberOfAnswers: _gameSettings.MaxNumberOfAnswers,
                        numberOfCorrectAnswers: _gameSettings.MaxNumberOfCorrectAnswers));

                questionLevel++;
            }

            _currentRound = 0;
        }
       

        private RoundQuestion[] GetCurrentQuestions()
        {
            if (_matchOver)
            {
                return null;
            }

            var questions = _rounds[_currentRound].Questions;

            // Flat board of 5 × 5 = 25 slots; question q of category c goes to slot c × 5 + q, so
            // the third question of the second category lands in slot 7 and is worth 30. A slot
            // stays null when its category returned fewer questions.
            var ret = new RoundQuestion[_gameSettings.NumberOfCategories * _gameSettings.NumberOfQuestionsPerCategory];

            for (var categoryIndex = 0; categoryIndex < _gameSettings.Categories.Count; categoryIndex++)
            {
                var category = _gameSettings.Categories[categoryIndex];

                var questionsInCategory =
                    questions
                        .Where(x => x.Question.CategoryId == category.Id)
                        .OrderBy(x => x.Question.Level)
                        .ToList();

                for (Int32 questionIndex = 0; questionIndex < questionsInCategory.Count; questionIndex++)
                {
                    var question = questionsInCategory[questionIndex];

                    // Value is rewritten on every read of CurrentQuestions, and
                    // HandleQuestionResult scores with the last value set here.
                    question.Value = (QuestionValueMultiplier * questionIndex) + QuestionValueMultiplier;

                    ret[(categoryIndex * _gameSettings.NumberOfQuestionsPerCategory) + questionIndex] = question;
                }
            }

            return ret;
        }

        private MatchPlayer GetCurrentPlayer()
        {
            if (_matchOver)
            {
                return null;
            }

            return PlayerList[_currentPlayer];
        }

        private Int32 GetRoundNumber()
        {
            if (_matchOver)
            {
                return -1;
            }

            return _rounds[_currentRound].Number;
        }

        public void QuestionChosen(RoundQuestion roundQuestion)
        {
            if (_matchOver)
            {
                return;
            }

            roundQuestion.IsAvailable = false;
        }

        /// <summary>
        /// Returns null for a null result, false when this result ends the last round, and true
        /// otherwise; a result without a player changes nothing.
        /// </summary>
        public Boolean? HandleQuestionResult(RoundQuestionResult result)
        {
            if (result == null)
            {
                return null;
            }

            if (result.Player != null)
            {
                // The hint cost is taken whether or not the answer was right.
                if (result.UsedHint && _gameSettings.HintsCostPoints)
                {
                    Int32 questionScoreHintPenalty = (Int32)Math.Round(result.RoundQuestion.Value * HintPenaltyProportion / 100m, 0);
                    result.Player.Score = result.Player.Score - questionScoreHintPenalty;
                }


                if (result.IsCorrect == false)
                {
                    if (_gameSettings.WrongAnswerPenalty)
                    {
                        result.Player.Score = result.Player.Score - result.RoundQuestion.Value;
                    }
                }
                else
                {
                    result.Player.Score = result.Player.Score + result.RoundQuestion.Value;
                }

                // The round ends when no question is left or the used count reaches
                // QuestionsPerRound; with 10 per round, the tenth chosen question ends it.
                if (CurrentRound.Questions.Any(x => x.IsAvailable) == false
                    || CurrentRound.Questions.Count(x => x.IsAvailable == false) >= _gameSettings.QuestionsPerRound)
                {
                    if (!MoveNextRound())
                    {
                        _matchOver = true;

                        // The turn is not passed on once the match is over.
                        return false;
                    }
                }

                ChooseNextPlayer();
            }

            return true;
        }

        private void ChooseNextPlayer()
        {
            if (_matchOver)
            {
                return;
            }

            // Turns wrap around, so with three players the order is 0, 1, 2, 0.
            if (_currentPlayer < PlayerList.Count - 1)
            {
                _currentPlayer++;
            }
            else
            {
                _currentPlayer = 0;
            }
        }

        private Boolean MoveNextRound()
        {
            if (_matchOver)
            {
                return false;
            }

            if (_currentRound < _gameSettings.NumberOfRounds - 1)
            {
                _currentRound++;

                return true;
            }

            return false;
        }
    }
}
