/*
 * Models a quiz question with its category id, level, texts and answer pool, and builds a random
 * lettered answer set from that pool. GetRandomAnswers first checks the pool sizes. It then draws
 * the requested number of distinct correct answers and fills the rest with distinct wrong ones.
 * The list goes to Tools.Shuffle, and each index is paired with the character Tools.GetLetter
 * returns for it.
 */
using BQuiz.ToolsLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BQuiz.Entities
{
    public class Question
    {
        public int Id { get; set; }

        public int CategoryId { get; set; }

        public int Level { get; set; }

        public string Description { get; set; }

        public string Explanation { get; set; }

        public List<QuestionAnswer> Answers { get; set; }

        /// <summary>
        /// Example: asking for 4 answers with 1 correct, from a pool of 2 correct and 3 wrong,
        /// returns 4 pairs, 1 correct and 3 wrong.
        /// </summary>
        public List<Tuple<char, QuestionAnswer>> GetRandomAnswers(int numberOfAnswers, int numberOfCorrectAnswers)
        {
            var random = new Random();
            var results = new List<QuestionAnswer>();

            if (Answers.Count < numberOfAnswers)
                throw new InvalidOperationException("There's not enough answers!");

            var correctAnswers = Answers.Where(x => x.IsCorrect).ToList();

            if (correctAnswers.Count < numberOfCorrectAnswers)
                throw new InvalidOperationException("There's not enough correct answers!");

            var wrongAnswers = Answers.Where(x => !x.IsCorrect).ToList();

            // Add the correct answers
            QuestionAnswer answer;
            for (int i = 0; i < numberOfCorrectAnswers; i++)
            {
                while (results.Contains(answer = correctAnswers[random.Next(0, correctAnswers.Count)])) ;
                results.Add(answer);
            }

            // Add the wrong answers
            var remaining = numberOfAnswers - numberOfCorrectAnswers;
            // This is checked only after the correct answers are drawn, and throwing here discards
            // that partial list.
            if (wrongAnswers.Count < remaining)
                throw new InvalidOperationException("There's not enough wrong answers!");

            for (int i = 0; i < remaining; i++)
            {
                while (results.Contains(answer = wrongAnswers[random.Next(0, wrongAnswers.Count)])) ;
                results.Add(answer);
            }

            Tools.Shuffle(results);

            var finalResults = new List<Tuple<char, QuestionAnswer>>();
            for (int i = 0; i < results.Count; i++)
            {
                var letter = Tools.GetLetter(i);
                finalResults.Add(new Tuple<char, QuestionAnswer>(letter, results[i]));
            }

            return finalResults;
        }
    }
}
