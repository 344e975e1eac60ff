// Stands in for Unity's Social API sign-in (UnityEngine.Social.localUser): Authenticate signs in as the user id in
// the environment variable GAME_SIGNIN_USER_ID, read at each call, and fails (callback false) when it is unset or
// empty. The answer comes at once, inside the call. There is no sign-out, as in the API.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        string id { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly LocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        class LocalUser : ILocalUser
        {
            public string id { get; private set; } = "";

            public void Authenticate(Action<bool> callback)
            {
                string userId = Environment.GetEnvironmentVariable("GAME_SIGNIN_USER_ID");
                bool authenticated = !string.IsNullOrEmpty(userId);
                id = authenticated ? userId : "";
                Console.Out.WriteLine("Social.localUser.Authenticate " + (authenticated ? "signed in id=" + id : "failed: no user"));
                if (callback != null) callback(authenticated);
            }
        }
    }
}
