/*
 * No members are declared, so it serializes as an empty object.
 */
namespace FiddlerBackend.Contracts
{
    public class JAMSessionDTO
    {
    }
}
