/*
 * Holds a public list of NewsModel entries named information_list.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewsListModel
{
	public List<NewsModel> information_list;
}
