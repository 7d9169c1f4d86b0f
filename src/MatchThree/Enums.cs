namespace MatchThree
{
    public enum GameState { Play, Pause, Win, GameOver, Busy }

    public enum GamePlayMode { Normal, TimeTrial }

    public enum CategoryPlayMode { Normal }

    public enum CategoryUnlockCondition { None, PreviousFinished, Stars }

    public enum LevelInCategoryUnlockCondition { None, PreviousFinished }

    /// <summary>
    /// None with no open side is a free cell; Normal tiles can be moved; Fixed tiles, such as the
    /// ends of the path, stay where they are.
    /// </summary>
    public enum ItemType { None, Normal, Fixed }

    /// <summary>
    /// The same bits as the side masks: 1 top (row - 1), 2 right, 4 bottom, 8 left.
    /// </summary>
    public enum RAB_DirectionEnum { Top = 1, Right = 2, Bottom = 4, Left = 8 }

    public enum PopupEnum { None, Pause, Win, GameOver, HowToPlay, CategoryUnlock }

    public enum SoundEnum { GameStart, PopupShow, PopupHide, Click }

    /// <summary>
    /// Each name is the PlayerPrefs key it stands for.
    /// </summary>
    public enum PlayerPrefsKeyEnum { None, Sound, Music, nHints }
}
