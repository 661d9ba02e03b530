/*
 * Shuffle for System.Random, used to draw the cup groups and the first play-off stage.
 */
public static class RandomExtensions
{
    /// <summary>
    /// Returns a shuffled copy of the array (Fisher-Yates); the given array is left as it was.
    /// </summary>
    public static T[] Shuffle<T>(this System.Random random, T[] array)
    {
        var result = (T[])array.Clone();

        for (var i = result.Length - 1; i > 0; i--)
        {
            var j = random.Next(i + 1);
            var temp = result[i];
            result[i] = result[j];
            result[j] = temp;
        }

        return result;
    }
}
