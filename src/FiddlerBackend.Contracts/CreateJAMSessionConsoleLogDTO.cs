/*
 * Memberless contract type; in JSON it is just an empty object.
 */
namespace FiddlerBackend.Contracts
{
    public class CreateJAMSessionConsoleLogDTO
    {
    }
}
