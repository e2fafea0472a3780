using UnityEngine;

public static class CyroVel
{
    const string letters = "abcdefghijklmnopqrstuvwxyz";

    public static char getRandomLetter()
    {
        return letters[Random.Range(0, letters.Length)];
    }
}
