/*
 * Hands Bouncy Castle's OpenSSL reader a password that is fixed when the object is built, through
 * the IPasswordFinder callback.
 */
namespace App.Signatures
{
    using Org.BouncyCastle.OpenSsl;

    internal class PasswordFinder : IPasswordFinder
    {
        private string password;

        public PasswordFinder(string password)
        {
            this.password = password;
        }

        public char[] GetPassword()
        {
            // Each call returns a new character array.
            return this.password.ToCharArray();
        }
    }
}
