using UnityEngine;
using UnityEngine.UI;

namespace CLViews {
	/// <summary>
	/// Wrapper over a GridLayoutGroup; every accessor needs _layout assigned or it throws.
	/// </summary>
	public class CLGridLayoutView : CLUIComponentView {
		[SerializeField] private GridLayoutGroup _layout;
		
		public GridLayoutGroup layout {
			get{
				return this._layout;
			}
			set{
				this._layout = value;
			}
		}

		public override CLUIType.UIType GetUiType ()
		{
			return CLUIType.UIType.CLGridLayout;
		}

		public void AddChild(GameObject obj){
			// Without worldPositionStays the child keeps its world position, so its local position
			// and scale can shift under the grid until layout runs.
			obj.transform.SetParent (this.gameObject.transform);
		}
		
		/// <summary>
		/// Pass false to keep the prefab's local transform, which is usually wanted for UI cells.
		/// </summary>
		public void AddChild(GameObject obj,bool worldPositionStays){
			obj.transform.SetParent (this.gameObject.transform, worldPositionStays);
		}

		/** Set Child Alignment
 		*  
 		* @method
 		* 
 		* @param {UnityEngine.TextAnchor} anchor - child's anchor
 		* 
 		*/
		public void SetChildAlignment(TextAnchor anchor){
			// Placement of the whole block of cells when they do not fill the grid.
			this._layout.childAlignment = anchor;
		}
		
		/** Get Child Alignment
 		*  
 		* @method
 		* 
 		* @return {UnityEngine.TextAnchor} anchor - child's anchor
 		* 
 		*/
		public TextAnchor GetChildAlignment(){
			return this._layout.childAlignment;
		}
		

		/** Set Cell Size
		*  
		* @method
		* 
		* @param {UnityEngine.Vector2} size - cell size
		* 
		*/
		public void SetCellSize(Vector2 size){
			// Every cell gets exactly this size, whatever the child's own preferred size.
			this._layout.cellSize = size;
		}
		

		/** Get Cell size X 
		*  
		* @method
		* 
		* @return {float} size cell size x
		* 
		*/
		public float GetCellSizeX(){
			return this._layout.cellSize.x;
		}


		/** Get Cell size Y 
		*  
		* @method
		* 
		* @return {float} size cell size y
		* 
		*/
		public float GetCellSizeY(){
			return this._layout.cellSize.y;
		}
		

		/** Set Start Corner 
		*  
		* @method
		* 
		* @param {UnityEngine.UI.GridLayoutGroup.Corner} corner
		* 
		*/
		public void SetStartCorner(GridLayoutGroup.Corner corner){
			// Corner from which cells are filled.
			this._layout.startCorner = corner;
		}


		/** Get Start Corner 
		*  
		* @method
		* 
		* @return {UnityEngine.UI.GridLayoutGroup.Corner} corner
		*
		*/
		public UnityEngine.UI.GridLayoutGroup.Corner GetStartCorner(){
			return this._layout.startCorner;
		}
		
		/** Set Start Axis 
		*  
		* @method
		* 
		* @param {UnityEngine.UI.GridLayoutGroup.Axis} axis
		* 
		*/
		public void SetStartAxis(GridLayoutGroup.Axis axis){
			// Whether rows or columns are filled first from the start corner.
			this._layout.startAxis = axis;
		}

		/** Get startAxis
		*  
		* @method
		* 
		* @return {UnityEngine.UI.GridLayoutGroup.Axis} start axis
		* 
		*/
		public UnityEngine.UI.GridLayoutGroup.Axis GetStartAxis(){
			return this._layout.startAxis;
		}


		/** Set Constraint
		*  
		* @method
		* 
		* @param {UnityEngine.UI.GridLayoutGroup.Constraint} constraint - flexible, fixed count, fixed column count
		* 
		*/
		public void SetConstraint(GridLayoutGroup.Constraint constraint){
			// Under a fixed constraint, SetConstraintCount gives the number of rows or columns.
			this._layout.constraint = constraint;
		}
		
		/** Set Constraint Count
		*  
		* @method
		* 
		* @param {int} count - constraint count
		* 
		*/
		public void SetConstraintCount(int count){
			// Only used when the constraint is a fixed row or column count; ignored under
			// Flexible.
			this._layout.constraintCount = count;
		}

		/** Get Constraint 
		*  
		* @method
		* 
		* @return {UnityEngine.UI.GridLayoutGroup.Constraint} - constraint 
		* 
		*/
		public UnityEngine.UI.GridLayoutGroup.Constraint GetConstraint(){
			return this._layout.constraint;
		}
		
		/** Get Constraint Count
		*  
		* @method
		* 
		* @return {int} - constraint count
		* 
		*/
		public int GetConstraintCount(){
			return this._layout.constraintCount;
		}


		/** Set Spacing
		*  
		* @method
		* 
		* @param {Vector2} space - spacing value 
		*
		*/
		public void SetSpacing(Vector2 space){
			// Gap between cells: x between columns, y between rows.
			this._layout.spacing = space;
		}

		/** Get Spacing X 
		*  
		* @method
		* 
		* @return {float} space x value
		* 
		*/
		public float GetSpacingX(){
			return this._layout.spacing.x;
		}
		
		/** Get Spacing Y
		*  
		* @method
		* 
		* @return {float} space y value
		* 
		*/
		public float GetSpacingY(){
			return this._layout.spacing.y;
		}

		public override bool IsContainer(){
			return true;
		}

	}

}
