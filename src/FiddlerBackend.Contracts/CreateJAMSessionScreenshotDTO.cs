/*
 * A contract class without members, written and read as {}.
 */
namespace FiddlerBackend.Contracts
{
    public class CreateJAMSessionScreenshotDTO
    {
    }
}
