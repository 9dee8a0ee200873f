/*
 * Declares no members, so its JSON form is an empty object.
 */
namespace FiddlerBackend.Contracts
{
    public class CreateJAMSessionRequestDTO
    {
    }
}
