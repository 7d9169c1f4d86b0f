/*
 * Binds a UI Toggle to a boolean player preference and shows one of two images for its state. Each
 * change is written to PlayerPrefsX and to a static dictionary shared by all instances. GetKey
 * reads that dictionary first and falls back to the stored preference for keys not yet set in this
 * session.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using uFrame.Kernel;
using UnityEngine.UI;

namespace MatchThree
{
    public class uFramePlayerPrefToggle : uFrameComponent
    {

        public PlayerPrefsKeyEnum Key;
        public Image IsOn;
        public Image IsOff;
        private Toggle toggle ;
        /// <summary>
        /// Filled only by valueChanged, so it holds the last value each key's toggle set.
        /// </summary>
        public static Dictionary<PlayerPrefsKeyEnum, bool> Dictionary = new Dictionary<PlayerPrefsKeyEnum, bool>();

        public static bool GetKey(PlayerPrefsKeyEnum key)
        {
            if (Dictionary.ContainsKey(key))
            {
                return Dictionary[key];
            }
           return PlayerPrefsX.GetBool(key.ToString());
        }
        protected override IEnumerator Start()
        {
            if (Key != PlayerPrefsKeyEnum.None)
            {
                toggle = GetComponent<Toggle>();
                toggle.onValueChanged.AddListener(valueChanged);
                toggle.isOn = PlayerPrefsX.GetBool(Key.ToString());
                // Called explicitly because assigning isOn raises onValueChanged only when the
                // value differs, and the images and cache must be set either way.
                valueChanged(toggle.isOn);
            }
                return base.Start();
        }
        void Awake()
        {
           Debug.Log(1);
        }
        public void valueChanged(bool value) {
            IsOn.gameObject.SetActive(value) ;
            IsOff.gameObject.SetActive(!value) ;
            PlayerPrefsX.SetBool(Key.ToString(), value);
            Dictionary[Key] = value;
        }
        

    }
}
