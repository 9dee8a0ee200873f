/*
 * Memberless contract class; its JSON form is an empty object.
 */
namespace FiddlerBackend.Contracts
{
    public class JAMSessionRequestDTO
    {
    }
}
