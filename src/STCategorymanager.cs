/*
 * Keeps categories in a dictionary keyed by category id. RegisterCategory always passes true as
 * the override flag, and FindCategory passes null as the fallback value.
 */
using System.Collections.Generic;
public class STCategoryManager : STModelManager<STCategoryManager>
{
    private Dictionary<int, STCategory> _categoryMap = new Dictionary<int, STCategory>();

    public STCategoryManager()
    {
    }

    public Dictionary<int, STCategory> categoryMap
    {
        get
        {
            return _categoryMap;
        }
    }

    public bool RegisterCategory(STCategory category)
    {
        return Register(_categoryMap, category.id, category, true);
    }

    public STCategory FindCategory(int categoryId)
    {
        return FindByKey(_categoryMap, categoryId, null);
    }
}
