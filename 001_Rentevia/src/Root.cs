using SQLite;

public class Root
{
    /// <summary>
    /// Last seen path of the mount, e.g. `E:\` or `C:\Rentevia Drive\`.
    /// </summary>
    [Column("last_seen_absolute_path")]
    public string Path { get; set; }

    /// <summary>
    /// The property AccountId is stored in the "account_token" column.
    /// </summary>
    [Column("account_token")]
    public string AccountId { get; set; }
}
