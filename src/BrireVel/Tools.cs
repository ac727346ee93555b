/*
 * Static helpers for on-screen layout: scaling a size by a percentage, finding the offset that
 * centres an object on one axis, and testing whether a touch or mouse point lies inside a GUI
 * rectangle.
 */
using UnityEngine;

namespace BrireVel
{
	public static class Tools{
		
		
		
		public static float GetNewSize(float yuzde, float size){
			float yz = yuzde / 100.0f;
			return size * yz;
		}
		
		
		/// <summary>
		/// The result is the left or top edge, not the middle; for example, a screen width of 800
		/// and an object width of 100 give 350.
		/// </summary>
		public static float GetCenter_X(float objWidth,float screenWidth){
			float result = screenWidth / 2;
			result -= objWidth / 2;
			return result;
		}
		
		
		public  static float GetCenter_Y(float objHeight,float screenHeight){
			float result = screenHeight / 2;
			result -= objHeight / 2;
			return result;
		}
		
		
		public static bool IsToucTexture(Rect obj, Touch touch){
			
			// Touch and mouse positions count y up from the bottom, while GUI rectangles count it
			// down from the top, so y is flipped first; with a screen height of 800, a touch at y
			// 100 is tested at GUI y 700.
			Vector2 guiPosition = new Vector2(touch.position.x, Screen.height - touch.position.y);
			
			if(obj.Contains(guiPosition)){
				return true;
			}
			return false;							
		}
		
		
		public static bool IsToucMouseTexture(Rect obj, Vector2 mpos){
			
			Vector2 guiPosition = new Vector2(mpos.x, Screen.height - mpos.y);
			
			if(obj.Contains(guiPosition)){
				return true;
			}
			return false;							
		}
		
		
	}
}
