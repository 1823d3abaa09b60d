using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Paging alert model.
/// </summary>
public class PagingAlertModel
{
	/// <summary>
	/// Lists are matched by page index. BodyList decides the page count, and the title, file name
	/// and object lists must be at least that long wherever they are used.
	/// </summary>
	private List<string> _titleList = new List<string>();
	private List<string> _bodyList = new List<string>();
	/// <summary>
	/// An empty list means no page shows an image.
	/// </summary>
	private List<string> _fileNameList = new List<string>();
	private List<GameObject> _objectList = new List<GameObject>();

	/// <summary>
	/// Gets or sets the title list.
	/// </summary>
	/// <value>
	/// The title list.
	/// </value>
	public List<string> TitleList {
		get {
			return _titleList;
		}
		set {
			_titleList = value;
		}
	}
	/// <summary>
	/// Gets or sets the body list.
	/// </summary>
	/// <value>
	/// The body list.
	/// </value>
	public List<string> BodyList {
		get {
			return _bodyList;
		}
		set {
			_bodyList = value;
		}
	}
	/// <summary>
	/// Gets or sets the name of the file.
	/// </summary>
	/// <value>
	/// The name of the file.
	/// </value>
	public List<string> FileNameList {
		get {
			return _fileNameList;
		}
		set {
			_fileNameList = value;
		}
	}
	/// <summary>
	/// Gets or sets the object list.
	/// </summary>
	/// <value>
	/// The object list.
	/// </value>
	public List<GameObject> ObjectList {
		get {
			return _objectList;
		}
		set {
			_objectList = value;
		}
	}
}
