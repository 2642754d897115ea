/*
 * Holds an ID, a TYPE and a list of ITEM entries, each with a type, an index and an integer
 * probability.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaData {
	
	public int ID;
	
	public int TYPE;
	
	public List<ITEM> item = new List<ITEM>();

	public class ITEM{
		public int type;
		
		public int index;
		
		public int probability;
	}
	
	public GachaData()
	{
		ID = 0;
		TYPE = 0;
		item = new List<ITEM>();
	}
	
	public GachaData(GachaData data_)
	{
		ID 				= data_.ID;
		TYPE 			= data_.TYPE;
		// The list is new, but the ITEM objects in it are shared with the source.
		item  			= new List<ITEM>(data_.item);
	}
	

}
