namespace BQuiz.Game
{
    /// <summary>
    /// How players get to answer: by taking turns or by whoever pushes first.
    /// </summary>
    public enum GameTypes
    {
        Turns = 1,
        FirstToPush = 2
    }
}
