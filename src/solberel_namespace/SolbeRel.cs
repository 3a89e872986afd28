/*
 * Static helpers that find a scene object by name and then toggle one of its components, tween it
 * with iTween, reparent it, or change its sprite, colour, sound or particles. Every method that
 * takes a string calls GameObject.Find each time, so the object must exist and be active at that
 * moment, or the chained component access throws. Tweens keep running on their own after the call
 * returns.
 */
using UnityEngine;

namespace solberel_namespace
{
		/// <summary>
		/// Deriving from MonoBehaviour lets the bare Destroy calls resolve to
		/// UnityEngine.Object.Destroy; every member is static, so no instance is needed.
		/// </summary>
		public class SolbeRel : MonoBehaviour
		{

				public static void enable_animator (string anim)
				{
						GameObject.Find (anim).GetComponent<Animator> ().enabled = true;
		
				}
		
				public static void disable_animator (string anim)
				{
						GameObject.Find (anim).GetComponent<Animator> ().enabled = false;
		
				}
		
				public static void indicator_movement_y (string indicator, float y)
				{      
						// The pingPong loop moves the object to the target y and back again at
						// speed 0.5, with no end, and leaves x unchanged.
						iTween.MoveTo (GameObject.Find (indicator), iTween.Hash ("y", y, "speed", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
		  
		
				}
		
				public static void indicator_movement_x (string indicator, float x)
				{
						iTween.MoveTo (GameObject.Find (indicator), iTween.Hash ("x", x, "speed", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
		
				}

				public static void indicator_movement_xy (string indicator, float x, float y, float speed)
				{
						// Unlike the single-axis versions, the caller picks the speed here; both
						// axes move together and ping-pong with no end.
						iTween.MoveTo (GameObject.Find (indicator), iTween.Hash ("x", x, "y", y, "speed", speed, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
		
				}

				public static void disable_Rnderer (string obj)
				{
						GameObject.Find (obj).GetComponent<SpriteRenderer> ().enabled = false;
				}
		
				public static void enable_Rnderer (string obj)
				{
						GameObject.Find (obj).GetComponent<SpriteRenderer> ().enabled = true;
				}
		
				public static void enable_button (string obj)
				{
						GameObject.Find (obj).GetComponent<tk2dButton> ().enabled = true;
				}
		
				public static void disable_button (string obj)
				{
						GameObject.Find (obj).GetComponent<tk2dButton> ().enabled = false;
				}
		
				public static void disable_boxcollider (string obj)
				{
						GameObject.Find (obj).GetComponent<BoxCollider> ().enabled = false;
				}
		
				public static void enable_boxcollider (string obj)
				{
						GameObject.Find (obj).GetComponent<BoxCollider> ().enabled = true;
				}

				/// <summary>
				/// Moves only along x over a fixed time; the overload below takes the object
				/// directly and skips the name lookup.
				/// </summary>
				public static void HorizontalItween (string name, float pos, float time)
				{
						iTween.MoveTo (GameObject.Find (name), iTween.Hash ("x", pos, "time", time, "easetype", iTween.EaseType.linear));
				}

				public static void HorizontalItween (GameObject obj, float pos, float time)
				{
						iTween.MoveTo (obj, iTween.Hash ("x", pos, "time", time, "easetype", iTween.EaseType.linear));
				}

				public static void HorizontalItween_bounce (string name, float pos)
				{
						// No time is passed, so iTween's default duration applies, and
						// easeOutBounce makes the object bounce as it arrives.
						iTween.MoveTo (GameObject.Find (name), iTween.Hash ("x", pos, "easetype", iTween.EaseType.easeOutBounce));
				}

				public static void VerticalItween (string name, float pos, float time)
				{
						iTween.MoveTo (GameObject.Find (name), iTween.Hash ("y", pos, "time", time, "easetype", iTween.EaseType.linear));
				}
		
				public static void VerticalItween_bounce (string name, float pos)
				{
						iTween.MoveTo (GameObject.Find (name), iTween.Hash ("y", pos, "easetype", iTween.EaseType.easeOutBounce));
				}

				public static void HorizontalItweenLooped (string name, float pos, float speed)
				{
						// LoopType.loop starts again from the starting position on each pass
						// instead of reversing, so the motion repeats in one direction.
						iTween.MoveTo (GameObject.Find (name), iTween.Hash ("x", pos, "speed", speed, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
				}
		
				public static void PathItween (string name, string path, float time)
				{
						// iTweenPath.GetPath looks up the nodes of the named path, and the object
						// follows them in order over the given time.
						iTween.MoveTo (GameObject.Find (name), iTween.Hash ("path", iTweenPath.GetPath (path), "time", time, "easetype", iTween.EaseType.linear));

				}
		
				public static void ItweenXY (string name, float x, float y, float time)
				{
						iTween.MoveTo (GameObject.Find (name), iTween.Hash ("x", x, "y", y, "time", time, "easetype", iTween.EaseType.linear));
				}

				public static void change_Parent (string child, string parent)
				{
						// The child keeps its world position, because assigning transform.parent
						// does that by default.
						GameObject.Find (child).transform.parent = GameObject.Find (parent).transform;
				}

				public static void change_Layer (string child, int layer)
				{
						// Only sortingOrder changes: a higher value draws the sprite above others
						// in the same sorting layer.
						GameObject.Find (child).GetComponent<SpriteRenderer> ().sortingOrder = layer;
				}
		
				public static void ItweenSizeIncrease_xy (string name, float size, float time)
				{
						// Sets x and y scale to the same absolute value, so size 2 makes both axes
						// twice the unscaled size, whatever the current scale is.
						iTween.ScaleTo (GameObject.Find (name), iTween.Hash ("x", size, "y", size, "time", time, "easetype", iTween.EaseType.linear));
				}

				public static void tyre_rotation (string tyre_name, float speed, float rot)
				{
			
						// RotateBy reads rot as a number of full turns, so rot 0.5 adds 180
						// degrees about z.
						iTween.RotateBy (GameObject.Find (tyre_name), iTween.Hash ("z", rot, "speed", speed, "easetype", iTween.EaseType.linear));
				}
		
				public static void ItweenSizeIncrease_y (string name, float size, float time)
				{
						iTween.ScaleTo (GameObject.Find (name), iTween.Hash ("y", size, "time", time, "easetype", iTween.EaseType.linear));
				}
				
				public static void ItweenSizeIncrease_x (string name, float size, float time)
				{
						iTween.ScaleTo (GameObject.Find (name), iTween.Hash ("x", size, "time", time, "easetype", iTween.EaseType.linear));
				}
		
				public static void rotation (string name, float pos, float time)
				{
						iTween.RotateTo (GameObject.Find (name), iTween.Hash ("z", pos, "time", time, "easetype", iTween.EaseType.linear));
				}

				public static void flipX (string name)
				{
						// Only sets the flip; nothing here sets it back to false.
						GameObject.Find (name).GetComponent<SpriteRenderer> ().flipX = true;
				}

				public static void flipY (string name)
				{
						GameObject.Find (name).GetComponent<SpriteRenderer> ().flipY = true;
				}

				public static void RotateTo (string name, float pos, float time)
				{
						iTween.RotateTo (GameObject.Find (name), iTween.Hash ("z", pos, "time", time, "easetype", iTween.EaseType.linear));
				}

				public static void nextItween (float pos)
				{

						iTween.MoveTo (GameObject.Find ("next"), iTween.Hash ("x", pos, "easetype", iTween.EaseType.easeOutBounce));
				}
		
				public static void enable_gravity (string name)
				{
						GameObject.Find (name).GetComponent<Rigidbody> ().useGravity = true;
				}
		
				public static void AddDrag (string name)
				{
						// Drag requires a BoxCollider, so AddComponent also adds one when the
						// object has none. Each call adds another Drag, even if one is already
						// there.
						GameObject.Find (name).AddComponent<Drag> ();
				}

				public static void DestroyDrag (GameObject obj)
				{
						// Destroy removes the component at the end of the current frame, not at
						// once, so it still responds until then.
						Destroy (obj.GetComponent<Drag> ());
				}

				public static void DestroyBoxCollider (GameObject obj)
				{
						Destroy (obj.GetComponent<BoxCollider> ());
				}

				public static void play_sound (string name)
				{
						GameObject.Find (name).GetComponent<AudioSource> ().Play ();
				}

				public static void stop_sound (string name)
				{
						GameObject.Find (name).GetComponent<AudioSource> ().Stop ();
				}

				public static void play_particle (string name)
				{
						GameObject.Find (name).GetComponent<ParticleSystem> ().Play ();
				}

				public static void stop_particle (string name)
				{
						GameObject.Find (name).GetComponent<ParticleSystem> ().Stop ();
				}
		
				public static void zero_fill_amount (string name)
				{
						// Needs a UI Image; for a filled image, fillAmount 0 shows none of it and
						// 1 shows all of it.
						GameObject.Find (name).GetComponent<UnityEngine.UI.Image> ().fillAmount = 0;
				}
		
				public static void one_fill_amount (string name)
				{
						GameObject.Find (name).GetComponent<UnityEngine.UI.Image> ().fillAmount = 1;
				}

				public static void sprite_color (string name, float a, float d)
				{

						// a goes into red, green and blue alike and d sets alpha: a 0.5 with d 1
						// gives an opaque half-grey tint, and d 0 hides the sprite.
						GameObject.Find (name).GetComponent<SpriteRenderer> ().color = new Color (a, a, a, d);
		
				}

				public static void change_color (string name, Color32 color_)
				{
			
						GameObject.Find (name).GetComponent<SpriteRenderer> ().color = color_;
			
				}

				public static void change_sprite (string name, Sprite sp)
				{
						
						GameObject.Find (name).GetComponent<SpriteRenderer> ().sprite = sp;
				}
				
				public static void Set_Position (GameObject obj, float x, float y, float z)
				{
						obj.transform.position = new Vector3 (x, y, z);
				}

				public static void Set_Position (string name, float x, float y, float z)
				{
						GameObject.Find (name).transform.position = new Vector3 (x, y, z);
				}

				public static void Shake_Rotation (string name, float rot)
				{
					
						// With LoopType.loop the shake repeats until the tween is stopped.
						iTween.ShakeRotation (GameObject.Find (name), iTween.Hash ("z", rot, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
				}
		
				public static void compl_sound_particle ()
				{
						// Plays two sounds, then starts the particle systems c_1 through c_8; i
						// runs from 1 to 8 inclusive, so all eight must exist.
						play_sound ("button_sound");
						play_sound ("compl_sound");
						for (int i = 1; i <= 8; i++) {
								play_particle ("c_" + i);
						}
				}
		
			
		}
}
