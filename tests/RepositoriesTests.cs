/*
 * Reads the real data files through the repositories. The tests check that there are five named
 * categories with distinct ids, that questions are filtered by level and category, and that every
 * category has enough questions for every round.
 */
using System.Collections.Generic;
using System.Linq;
using BQuiz.Repositories;
using Xunit;

namespace BQuiz.Tests
{
    public class RepositoriesTests
    {
        [Fact]
        public void EveryCategoryIsRead()
        {
            var categories = CategoriesRepository.GetAllCategories();

            Assert.Equal(5, categories.Count);
            Assert.Equal(5, categories.Select(x => x.Id).Distinct().Count());
            Assert.All(categories, x => Assert.False(string.IsNullOrWhiteSpace(x.Description)));
            // With exactly five categories, asking for five random ones must return all of them;
            // sorting the ids removes the random order.
            Assert.Equal(categories.Select(x => x.Id).OrderBy(x => x), CategoriesRepository.GetRandomCategories(5).Select(x => x.Id).OrderBy(x => x));
        }

        [Fact]
        public void QuestionsAreFilteredByLevelAndCategory()
        {
            // Two categories with five questions each give 10 distinct questions, all of level 5
            // or higher.
            var questions = QuestionsRepository.GetRandomQuestions(minimumLevel: 5, categoriesId: new List<int>() { 1, 3 }, numberOfQuestionsPerCategory: 5);

            Assert.Equal(10, questions.Count);
            Assert.Equal(10, questions.Distinct().Count());
            Assert.All(questions, x => Assert.True(x.Level >= 5));
            Assert.Equal(5, questions.Count(x => x.CategoryId == 1));
            Assert.Equal(5, questions.Count(x => x.CategoryId == 3));
        }

        [Fact]
        public void EveryCategoryCarriesAFullBoardAtEveryLevel()
        {
            var questions = QuestionsRepository.GetAllQuestions();

            Assert.All(questions, x =>
            {
                // Every question needs four answers with exactly one correct, plus an explanation.
                Assert.Equal(4, x.Answers.Count);
                Assert.Single(x.Answers, a => a.IsCorrect);
                Assert.False(string.IsNullOrWhiteSpace(x.Explanation));
            });
            foreach (var category in CategoriesRepository.GetAllCategories())
            {
                var levels = questions.Where(x => x.CategoryId == category.Id).Select(x => x.Level).ToList();
                // Each category needs every level from 1 to 6, and at least five level 6
                // questions, since a round 6 board draws five per category from that level alone.
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, levels.Distinct().OrderBy(x => x));
                Assert.True(levels.Count(x => x == 6) >= 5);
            }
        }
    }
}
