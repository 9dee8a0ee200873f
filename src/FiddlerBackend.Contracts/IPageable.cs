namespace FiddlerBackend.Contracts
{
    /// <summary>
    /// A search that returns one page: skip that many results, then take at most that many.
    /// </summary>
    public interface IPageable
    {
        uint Skip { get; set; }

        uint Take { get; set; }
    }
}
