/*
 * Tests Question.GetRandomAnswers on questions built in code, checking the letters and answers it
 * returns and the error raised when a pool is too small.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BQuiz.Entities;
using Xunit;

namespace BQuiz.Tests
{
    public class QuestionTests
    {
        /// <summary>
        /// Answers are named "0", "1" and so on, and the first correctAnswers of them are correct;
        /// (1, 3) gives "0" correct and "1" to "3" wrong.
        /// </summary>
        private static Question QuestionWith(int correctAnswers, int wrongAnswers)
        {
            return new Question()
            {
                Answers = Enumerable.Range(0, correctAnswers + wrongAnswers)
                                    .Select(x => new QuestionAnswer() { Answer = x.ToString(), IsCorrect = x < correctAnswers })
                                    .ToList()
            };
        }

        [Fact]
        public void RandomAnswersAreLetteredAToDWithOneCorrect()
        {
            var question = QuestionWith(1, 3);

            var answers = question.GetRandomAnswers(4, 1);

            Assert.Equal(new[] { 'A', 'B', 'C', 'D' }, answers.Select(x => x.Item1));
            Assert.Single(answers, x => x.Item2.IsCorrect);
            // Sorting both sides by text ignores the shuffle while still requiring every answer
            // exactly once.
            Assert.Equal(question.Answers.OrderBy(x => x.Answer), answers.Select(x => x.Item2).OrderBy(x => x.Answer));
        }

        [Theory]
        [InlineData(1, 2, "There's not enough answers!")]
        [InlineData(0, 4, "There's not enough correct answers!")]
        [InlineData(2, 2, "There's not enough wrong answers!")]
        public void RandomAnswersFailWhenAPoolIsTooSmall(int correctAnswers, int wrongAnswers, string message)
        {
            // Four answers with one correct need three wrong ones. (1, 2) has only three answers,
            // (0, 4) has no correct one, and (2, 2) has just two wrong ones.
            var exception = Assert.Throws<InvalidOperationException>(() => QuestionWith(correctAnswers, wrongAnswers).GetRandomAnswers(4, 1));

            Assert.Equal(message, exception.Message);
        }
    }
}
