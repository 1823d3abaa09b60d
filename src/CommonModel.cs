// Base model for everything
public abstract class CommonModel : SuperModel
{
    protected CommonModel()
    {
    }

    #region Raw Data properties

    /// <summary>
    /// Gives every model its id column, which Chapter uses as its cache key.
    /// </summary>
    public int id
    {
        get
        {
            return GetInt("id");
        }
    }
    #endregion
}
