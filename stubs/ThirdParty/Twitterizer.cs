// Stand-in for Twitterizer, a client of the Twitter service, which can't be had here (nor the package). It
// makes no network call and never throws: it answers from what it was sent. The account is the one that the
// access token names: its text before the first dash is the account's name, and its id when it is a number (a
// Twitter access token starts with the account's numeric id and a dash). A posted text comes back in the
// status, with a new id, the current date and that account as its user. An empty access token gets a failed
// answer with its error message.
using System;
using System.Threading;

namespace Twitterizer
{
    public class OAuthTokens
    {
        public string AccessToken { get; set; }

        public string AccessTokenSecret { get; set; }

        public string ConsumerKey { get; set; }

        public string ConsumerSecret { get; set; }
    }

    public enum RequestResult
    {
        Success,
        Unknown,
        RateLimited
    }

    public class RateLimiting
    {
        public DateTime ResetDate { get; set; }
    }

    public class TwitterResponse<T>
    {
        public RequestResult Result { get; set; }

        public T ResponseObject { get; set; }

        public string ErrorMessage { get; set; }

        public RateLimiting RateLimiting { get; set; } = new RateLimiting();

        /// <summary>
        /// The answer's text.
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// Success with what make gives for the account that the tokens name; a failure when they name none.
        /// </summary>
        internal static TwitterResponse<T> Answer(OAuthTokens tokens, Func<TwitterUser, T> make, string content)
        {
            TwitterUser user = TwitterUser.Named(tokens);
            if (user == null)
                return new TwitterResponse<T> { Result = RequestResult.Unknown, ErrorMessage = "Could not authenticate: no access token." };
            return new TwitterResponse<T> { Result = RequestResult.Success, ResponseObject = make(user), Content = content };
        }
    }

    public class OptionalProperties
    {
    }

    public class StatusUpdateOptions : OptionalProperties
    {
        public decimal InReplyToStatusId { get; set; }

        public bool EnableDMCommands { get; set; }

        public bool FailDMCommands { get; set; }
    }

    public class RetweetsOptions : OptionalProperties
    {
    }

    public class TwitterUser
    {
        public decimal Id { get; set; }

        public string ScreenName { get; set; }

        public string Name { get; set; }

        public string ProfileImageLocation { get; set; }

        /// <summary>
        /// The account that the access token names, or null when it is empty.
        /// </summary>
        internal static TwitterUser Named(OAuthTokens tokens)
        {
            string accessToken = tokens != null ? tokens.AccessToken : null;
            if (string.IsNullOrEmpty(accessToken))
                return null;
            string name = accessToken.Split('-')[0];
            decimal id;
            decimal.TryParse(name, out id);
            return new TwitterUser { Id = id, ScreenName = name, Name = name, ProfileImageLocation = string.Empty };
        }
    }

    public class TwitterStatus
    {
        private static long lastId = DateTime.UtcNow.Ticks;

        public decimal Id { get; set; }

        public DateTime CreatedDate { get; set; }

        public TwitterUser User { get; set; }

        public string Text { get; set; }

        internal static decimal NewId()
        {
            return Interlocked.Increment(ref lastId);
        }

        public static TwitterResponse<TwitterStatus> Update(OAuthTokens tokens, string text, StatusUpdateOptions options)
        {
            return TwitterResponse<TwitterStatus>.Answer(tokens, user => new TwitterStatus { Id = NewId(), CreatedDate = DateTime.Now, User = user, Text = text }, text);
        }

        /// <summary>
        /// The retweet is a new status of the account, naming the retweeted status's id.
        /// </summary>
        public static TwitterResponse<TwitterStatus> Retweet(OAuthTokens tokens, decimal statusId, OptionalProperties options)
        {
            return TwitterResponse<TwitterStatus>.Answer(tokens, user => new TwitterStatus { Id = NewId(), CreatedDate = DateTime.Now, User = user, Text = "RT " + statusId }, "RT " + statusId);
        }
    }

    public class TwitterDirectMessage
    {
        public static TwitterResponse<TwitterDirectMessage> Send(OAuthTokens tokens, decimal userId, string text, OptionalProperties options)
        {
            return TwitterResponse<TwitterDirectMessage>.Answer(tokens, user => new TwitterDirectMessage(), text);
        }
    }

    public class TwitterAccount
    {
        public static TwitterResponse<TwitterUser> VerifyCredentials(OAuthTokens tokens)
        {
            return TwitterResponse<TwitterUser>.Answer(tokens, user => user, null);
        }
    }

    public class TwitterFavorite
    {
        public static TwitterResponse<TwitterStatus> Create(OAuthTokens tokens, decimal statusId)
        {
            return TwitterResponse<TwitterStatus>.Answer(tokens, user => new TwitterStatus { Id = statusId }, "favorited " + statusId);
        }

        public static TwitterResponse<TwitterStatus> Delete(OAuthTokens tokens, decimal statusId)
        {
            return TwitterResponse<TwitterStatus>.Answer(tokens, user => new TwitterStatus { Id = statusId }, "unfavorited " + statusId);
        }
    }
}
