namespace BQuiz.Game
{
    /// <summary>
    /// How players get to answer: by taking turns, by whoever pushes first, or one player against
    /// the computer.
    /// </summary>
    public enum GameTypes
    {
        Turns = 1,
        FirstToPush = 2,
        MeVsAi = 3
    }
}
