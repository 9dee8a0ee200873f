namespace FiddlerBackend.Contracts
{
    /// <summary>
    /// A search whose results are sorted by one column, ascending unless OrderDesc is set.
    /// </summary>
    public interface ISortable
    {
        string OrderBy { get; set; }

        bool OrderDesc { get; set; }
    }
}
