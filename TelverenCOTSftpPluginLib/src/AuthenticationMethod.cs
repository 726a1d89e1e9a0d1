/*
 * Defines the fixed authentication choices as shared instances. Value is the string stored in
 * settings and Text is the display label. The private constructor keeps any other instances from
 * being made.
 */
using System.Collections.Generic;

namespace Telveren.COT.SftpPluginLib
{
    public class AuthenticationMethod
    {
        public const string Empty = "";
        public const string PrivateKey = "privatekey";
        public const string Password = "password";
        public static readonly AuthenticationMethod Invalid = new AuthenticationMethod()
        {
            Value = Empty,
            Text = "<Select an authentication method"
        };

        private static readonly AuthenticationMethod PasswordItem = new AuthenticationMethod()
        {
            Value = Password,
            Text = "Password"
        };

        private static readonly AuthenticationMethod PrivateKeyItem = new AuthenticationMethod()
        {
            Value = PrivateKey,
            Text = "Private Key"
        };

        /// <summary>
        /// Only the two selectable methods are listed. Invalid is left out and serves as the
        /// placeholder.
        /// </summary>
        public static List<AuthenticationMethod> List = new List<AuthenticationMethod>(new[] { PrivateKeyItem, PasswordItem });

        public static AuthenticationMethod GetFromValue(string value)
        {
            // A null or unknown value falls to the default branch and yields Invalid.
            switch (value)
            {
                case Password:
                    return PasswordItem;

                case PrivateKey:
                    return PrivateKeyItem;

                default:
                    return Invalid;
            }
        }

        public string Value { get; set; }
        public string Text { get; set; }

        private AuthenticationMethod()
        {
        }
    }
}
