/*
 * Offers a static speaker call that returns at once without doing anything.
 */
using UnityEngine;
 
public class iPhoneSpeaker : MonoBehaviour
{
    public static void ForceToSpeaker ()
    {
        return;
    }
}
