/*
 * Values are powers of two, but All is its own value 16, not 2|4|8, which is 14.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum UserRegistrationPageFormsDisplay
    {
        Undefined = 0,
        RegistrationForm = 2,
        LoginForm = 4,
        PasswordRestForm = 8,
        All = 16,
    }
}
