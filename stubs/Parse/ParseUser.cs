// Stand-in for the hosted backend's users (namespace Parse): a user is an object of the class _User
// in the store (see ParseObject.cs), added by hand with a username and a plain password. A login
// succeeds only when both match a stored user, whose fields then become the current user's.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseUser : ParseObject
    {
        public ParseUser() : base("_User")
        {
        }

        /// <summary>
        /// The user of the last login, or null before it and after a logout.
        /// </summary>
        public static ParseUser CurrentUser { get; private set; }

        /// <summary>
        /// Faults when no stored user has that username and password.
        /// </summary>
        public static Task<ParseUser> LogInAsync(string username, string password)
        {
            JsonObject users = Store.Load()["_User"] as JsonObject ?? new JsonObject();
            foreach (KeyValuePair<string, JsonNode> stored in users)
            {
                if (FromJson(stored.Value?["username"]) as string == username && FromJson(stored.Value?["password"]) as string == password)
                {
                    ParseUser user = new ParseUser { ObjectId = stored.Key };
                    foreach (KeyValuePair<string, JsonNode> field in stored.Value.AsObject())
                    {
                        if (field.Key != "password")
                        {
                            user.fields[field.Key] = FromJson(field.Value);
                        }
                    }
                    CurrentUser = user;
                    return Task.FromResult(user);
                }
            }
            return Task.FromException<ParseUser>(new InvalidOperationException("invalid login parameters"));
        }

        public static Task LogOutAsync()
        {
            CurrentUser = null;
            return Task.CompletedTask;
        }
    }
}
