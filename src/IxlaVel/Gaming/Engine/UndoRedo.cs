/*
 * Keeps two stacks of opaque items with the newest at index 0. Undo moves the newest undo item
 * onto the redo stack and returns it, and Redo does the reverse. Both return null when their stack
 * is empty.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;
using System.Collections.Generic;

namespace	IxlaVel.Gaming.Engine
{
	public class UndoRedo
	{
		private List<object> undoList = new List<object>();
		private List<object> redoList = new List<object>();

		public bool IsUndo;

		public void AddToUndo(object itemUndo) { undoList.Insert(0, itemUndo); }

		private void AddToRedo(object itemRedo) { redoList.Insert(0, itemRedo); }

		public object Undo() 
		{
			if (undoList.Count == 0)
				return null;
			else 
			{
				var item = undoList[0];
				AddToRedo(item);
				undoList.RemoveAt(0);
							
				return item;
			}
		}

		public object Redo() 
		{
			if (redoList.Count == 0)
				return null;
			else
			{
				var item = redoList[0];
				AddToUndo(item);
				redoList.RemoveAt(0);
				
                return item;
			}
		}
	}
}
