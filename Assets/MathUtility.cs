/*
 * Arithmetic used by the cup rules.
 */
public static class MathUtility
{
    /// <summary>
    /// n! for n >= 0; 0! and 1! are 1.
    /// </summary>
    public static int Factorial(int number)
    {
        var result = 1;

        for (var i = 2; i <= number; i++)
        {
            result *= i;
        }

        return result;
    }
}
