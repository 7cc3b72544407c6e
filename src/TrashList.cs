/*
 * Serializable wrapper that holds the TrashData entries as one object.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TrashList
{
	public List<TrashData> list = new List<TrashData>();
}
