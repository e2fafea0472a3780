/*
 * Picks a random lowercase letter; the exclusive integer bound of Random.Range gives indices 0 to
 * 25.
 */
using UnityEngine;

public static class LetterUtils
{
    const string letters = "abcdefghijklmnopqrstuvwxyz";

    public static char getRandomLetter()
    {
        return letters[Random.Range(0, letters.Length)];
    }
}
