namespace DataStore
{
    /// <summary>
    /// A batch of the batch data log. The dump checks create it and read nothing from it.
    /// </summary>
    public class BatchData
    {
    }
}
