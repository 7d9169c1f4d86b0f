/*
 * Seeds Unity PlayerPrefs from the integer and boolean lists set in the inspector, during Awake.
 * When it runs, it clears all stored prefs, writes each item under its key, then writes a flag key
 * so that later launches leave the stored values alone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MatchThree
{
    [Serializable]
    public class PlayerPrefsSetupNumberItem
    {
        public PlayerPrefsKeyEnum Key;
        public int Value;
    }

    [Serializable]
    public class PlayerPrefsSetupBooleanItem
    {
        public PlayerPrefsKeyEnum Key;
        public bool Value;
    }

    public class PlayerPrefsSetup : MonoBehaviour
    {
        public bool AlwaysReset;

        public bool Setup;
        public List<PlayerPrefsSetupNumberItem> NumberItems;
        public List<PlayerPrefsSetupBooleanItem> BooleanItems;        

		private void Awake ()
		{
            // Runs once per install unless AlwaysReset is on: skipped when Setup is off, or when the
            // flag key is already stored and AlwaysReset is off.
            if (Setup && (AlwaysReset || !PlayerPrefsX.GetBool ("PlayerPrefsSetup")))
            {
                // DeleteAll also erases the flag key, so the flag is written last, after every
                // item.
                PlayerPrefs.DeleteAll ();                

                foreach (PlayerPrefsSetupNumberItem item in NumberItems)
                {
                    // The stored key is the enum member's name, such as its ToString text.
                    PlayerPrefs.SetInt(item.Key.ToString(), item.Value);
                }

                foreach (PlayerPrefsSetupBooleanItem item in BooleanItems)
                {
					PlayerPrefsX.SetBool(item.Key.ToString(),item.Value);
                }

				PlayerPrefsX.SetBool("PlayerPrefsSetup", true);
            }
		}

		private void Update ()
		{
		}
    }
}
