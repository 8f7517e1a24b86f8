/*
 * One question on the board: its lettered answers, whether it can still be picked, who won it and
 * the point value GameMatch gives it.
 */
using BQuiz.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BQuiz.Game
{
    public class RoundQuestion
    {
        public Question Question { get; set; }
        public List<Tuple<Char, QuestionAnswer>> Answers { get; set; }
        public Boolean IsAvailable { get; set; }
        public Player QuestionWinnner { get; set; }
        public Int32 Value { get; set; }

        public String GetCategoryName(List<Category> categoryList)
        {
            // Single throws unless exactly one category in the list matches.
            return categoryList.Single(x => x.Id == Question.CategoryId).Description;
        }
    }
}
