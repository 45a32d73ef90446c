// Stand-in for the Unity build settings' scene list: the two scenes, registered with the host.
using StandIn;

public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene(0, Scene0.Build);
        Host.RegisterScene(1, Scene1.Build);
    }
}
