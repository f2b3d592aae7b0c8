/*
 * Static helpers that scale layout values and fonts from fixed reference resolutions to the
 * current screen, and nudge legacy GUI elements sideways by a pixel count. Rect positions are
 * measured against 960x640, Vector2 positions against 1024x768, and a screen width of 1300 decides
 * between the small and large fonts. The methods keep no state and read Screen on every call, so
 * their results follow any change in resolution.
 */
using UnityEngine;

public class GUI_Helper : MonoBehaviour {
		
		public static Rect CalculateOffset (Rect source, bool calcScale) {
				Rect scale;
				// With calcScale true, width scales by screen width/960 and height by screen
				// height/640; with false, both use width/960, which keeps the aspect ratio. On
				// 1920x1080 a 100x100 source becomes 200x168.75 with true and 200x200 with false.
				if (calcScale) {
						scale = new Rect (source.x / 960f, source.y / 640f, Screen.width / 960f, Screen.height / 640f);
				} else {
						scale = new Rect (source.x / 960f, source.y / 640f, Screen.width / 960f, Screen.width / 960f);
				}		
				
				// Position is the source's fraction of the reference size times the current screen
				// size, so x = 480 on a 1920-wide screen gives 960.
				Rect offset = new Rect (Screen.width * scale.x, Screen.height * scale.y, source.width * scale.width, source.height * scale.height);
				return offset;
		}
		
		public static Vector2 CalculateOffset (Vector2 source) {
				Vector2 scale = new Vector2(source.x / 1024f, source.y / 768f);
				// For example, x = 512 on a 1280-wide screen is 0.5 of the reference width and
				// gives 640.
				Vector2 offset = new Vector2 (Screen.width * scale.x, Screen.height * scale.y);				  
				return offset;
		}
	
		
		public static float CalculateJoystickSensitivity () {
						// Falls as the screen widens: 1 at 960 pixels, 0.5 at 1920.
						return 960f / Screen.width;	
		}
		
		public static void CalculateFontSize (GUIText source) {
				// Widths up to 1300 get the small font set and wider screens the large one; the
				// two checks together cover every width.
				float scale = Screen.width / 1300f;
				if (scale <= 1.0f) { 
						source.font = Resources.Load ("fonts/INFO_TEXT_IPAD1") as Font;
						source.material = Resources.Load ("fonts/m_INFO_TEXT_IPAD1") as Material;			
				}
				if (scale > 1.0f) { 
						source.font = Resources.Load ("fonts/INFO_TEXT_IPAD3") as Font;
						source.material = Resources.Load ("fonts/m_INFO_TEXT_IPAD3") as Material;				
				}				
				
		}
		
		public static void CalculateFontSize (GUIText source, string smallFontFile, string largeFontFile) {
				float scale = Screen.width / 1300f;
				if (scale <= 1.0f) { 
						source.font = Resources.Load (smallFontFile) as Font;
						source.material = Resources.Load (smallFontFile) as Material;			
				}
				if (scale > 1.0f) { 
						source.font = Resources.Load (largeFontFile) as Font;
						source.material = Resources.Load (largeFontFile) as Material;				
				}				
				
		}		
		
		 public static void CalculateFontSize (GUIText source, string largeFontFile) {
				float scale = Screen.width / 1300f;
				// At 1300 pixels or narrower nothing changes, and the current font and material
				// stay as they are.
				if (scale > 1.0f) { 
						source.font = Resources.Load (largeFontFile) as Font;
				}				
				
		}

		
		/// <summary>
		/// Only x moves: a positive count shifts right, a negative one shifts left, and the size is
		/// kept.
		/// </summary>
		public static void ChangeGUIInsetByPixels (GUITexture texture, int x) {
				texture.pixelInset = new Rect (texture.pixelInset.x + x,
									 texture.pixelInset.y,
									 texture.pixelInset.width,
			    					 texture.pixelInset.height);
			
		}
		
		public static void ChangeGUIInsetByPixels (GUIText text, int x) {
				// Same horizontal shift as for textures, applied to the text's pixel offset.
				text.pixelOffset = new Vector2 (text.pixelOffset.x + x, text.pixelOffset.y);
			
		}
		
	
}
