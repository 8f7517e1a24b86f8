/*
 * Holds the options a match is built from: the round count, questions used per round, timing,
 * tries, penalty and hint switches, and the players. Categories may be left null, in which case
 * GameMatch fills them with random ones.
 */
using BQuiz.Entities;
using BQuiz.Repositories;
using System;
using System.Collections.Generic;

namespace BQuiz.Game
{
    public class GameSettings
    {
        public GameTypes GameType { get; set; }
        public Int32 NumberOfRounds { get; set; }
        public Int32 QuestionsPerRound { get; set; }
        public Int32 TimeToReadQuestion { get; set; }
        public Int32 TimeToAnswerQuestion { get; set; }
        public Int32 MaxTriesPerQuestion { get; set; }
        public Boolean WrongAnswerPenalty { get; set; }
        public Boolean AllowHints { get; set; }
        public Boolean HintsCostPoints { get; set; }
        public List<Player> PlayerList { get; set; }
        public List<Category> Categories { get; set; } 

        /// <summary>
        /// The board shape is fixed at 5 categories of 5 questions, and GameMatch multiplies the
        /// two to size its question array.
        /// </summary>
        private const Int32 numberOfCatategories = 5;
        public Int32 NumberOfCategories
        {
            get
            {
                return numberOfCatategories;
            }
        }

        private const Int32 numberOfQuestionsPerCategory = 5;
        public Int32 NumberOfQuestionsPerCategory
        {
            get
            {
                return numberOfQuestionsPerCategory;
            }
        }

        private const Int32 maxNumberOfAnswers = 4;
        public Int32 MaxNumberOfAnswers
        {
            get
            {
                return maxNumberOfAnswers;
            }
        }

        private const Int32 maxNumberOfCorrentAnswers = 1;
        public Int32 MaxNumberOfCorrectAnswers
        {
            get
            {
                return maxNumberOfCorrentAnswers;
            }
        }
    }
}
