/*
 * Declares nothing inside, so as JSON it is only {}.
 */
namespace FiddlerBackend.Contracts
{
    public class UserDTO
    {
    }
}
