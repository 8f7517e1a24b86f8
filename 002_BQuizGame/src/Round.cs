/*
 * Builds one round's questions once, at construction. The distinct category IDs and the round's
 * minimum level go to the questions repository. Each returned question is given a random set of
 * lettered answers and starts available, with no winner.
 */
using BQuiz.Entities;
using BQuiz.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BQuiz.Game
{
    public class Round
    {
        private Int32 _number;
        private List<Category> _categoryList;
        
        public Int32 Number
        {
            get
            {
                return _number;
            }
        }
        
        public List<RoundQuestion> Questions { get; set; }

        public List<Category> CategoryList
        {
            get
            {
                return _categoryList;
            }
        }

        public Round(Int32 roundNumber, List<Category> categories, Int32 numberOfQuestionsPerCategory, Int32 questionLevel, Int32 numberOfAnswers, Int32 numberOfCorrectAnswers)
        {
            _number = roundNumber;

            _categoryList = categories;

            // Distinct keeps a category listed twice from asking for its questions twice.
            var catIDs = categories.Select(x => x.Id).Distinct().ToList();

            var questions = QuestionsRepository.GetRandomQuestions(
                minimumLevel: questionLevel,
                numberOfQuestionsPerCategory: numberOfQuestionsPerCategory,
                categoriesId: catIDs);

            // numberOfAnswers and numberOfCorrectAnswers decide how many answers each question
            // shows and how many of them are correct.
            Questions =
                questions
                    .Select(x => new RoundQuestion() { Question = x, Answers = x.GetRandomAnswers(numberOfAnswers, numberOfCorrectAnswers), QuestionWinnner = null, IsAvailable = true })
                    .ToList();
        }
    }
}
