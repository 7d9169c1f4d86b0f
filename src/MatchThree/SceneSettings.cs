/*
 * Three settings classes, one per scene, each with no members.
 */
namespace MatchThree
{
    public class IntroSceneSettings
    {
    }

    public class MainMenuSceneSettings
    {
    }

    public class ServiceTestSceneSettings
    {
    }
}
