/*
 * In Awake, registers every entry of audioClip under the one category; this is how PlayAudio later
 * finds the clips.
 */
using Synobex;
using System;
using UnityEngine;

public class RegisterAudio : MonoBehaviour
{
    public AudioCategories category;
    public AudioClipData[] audioClip;


    void Awake()
    {
        for (int i = 0; i < audioClip.Length; i++)
        {
            try
            {
                AudioRegistry.Register(category, audioClip[i]);
            }
            catch (NullReferenceException e)
            {
                // A NullReferenceException from an entry is logged with the object name, category
                // and index, and the loop goes on to the next entry.
                Logger.Error("pool " + name + " category " + category + " index " + i + "  " + e);
            }
        }
    }
}
