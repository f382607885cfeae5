/*
 * Hand-written state machines that Unity runs as coroutines for the Game behaviour. Each MoveNext
 * switches on _state: 1 means finished, 2 or 3 means it is resuming after a yield, and the default
 * branch does the first-call setup. Values set up on the first call are kept in fields so later
 * frames can read them. Some of these coroutines animate UI every frame: townsfolk and resource
 * sprites crossing the building pane, the conquest stampede, and the scrolling ticker. Others post
 * a form to the raid endpoint and read a reply split on backticks, and the stampede starts the
 * dust and battle-fade coroutines once troops reach the centre.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public partial class Game : MonoBehaviour
{
	internal sealed partial class HandleBuildingSpriteGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal sealed partial class HandleBuildingSpriteEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			/// <summary>
			/// The first call launches sprites from the pool and picks random motion values for
			/// each. Every later frame moves each launched sprite left and returns it to the pool
			/// once it leaves the pane. The coroutine ends only after a pass in which no sprite
			/// moved.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					break;
				default:
					isTownsfolk = default(bool);
					isResource = default(bool);
					// The pool is classified by reference comparison with dictionary entries. The
					// "unemployed" pool gets townsfolk behaviour, and the food, wood and stone
					// pools get resource behaviour. Any other pool only drifts left.
					if (Boo.Lang.Runtime.RuntimeServices.op_Equality(sprites, game.BuildingSpriteDictionary["unemployed"]))
					{
						isTownsfolk = true;
					}
					else
					{
						if (Boo.Lang.Runtime.RuntimeServices.op_Equality(sprites, game.BuildingSpriteDictionary["food"]) || Boo.Lang.Runtime.RuntimeServices.op_Equality(sprites, game.BuildingSpriteDictionary["wood"]) || Boo.Lang.Runtime.RuntimeServices.op_Equality(sprites, game.BuildingSpriteDictionary["stone"]))
						{
							isResource = true;
						}
					}
					// Caps how many sprites go out. An amount of 20 or more becomes 15, an amount
					// of 12 becomes 5 + 6 = 11, and an amount below 5 is used unchanged.
					if (amount >= 20)
					{
						amount = 15;
					}
					else if (amount >= 5)
					{
						amount = 5 + amount / 2;
					}
					launched = new System.Collections.Generic.List<UnityEngine.RectTransform>();
					index = 0;
					// Takes only pool entries that are inactive, so sprites already drifting are
					// never restarted. If the pool is exhausted, fewer than amount go out.
					while (index < sprites.Length && launched.Count < amount)
					{
						if (!sprites[index].gameObject.activeSelf)
						{
							launched.Add(sprites[index]);
							sprites[index].gameObject.SetActive(true);
						}
						index++;
					}
					// No free pool entry was found, so the coroutine ends at once without
					// yielding.
					if (launched.Count <= 0)
					{
						return false;
					}
					// These arrays are parallel to launched and use the same index.
					baseHeights = new float[launched.Count];
					hopFrozen = new bool[launched.Count];
					speeds = new float[launched.Count];
					amplitudes = new float[launched.Count];
					startAngles = new float[launched.Count];
					spinSpeeds = new float[launched.Count];
					index = 0;
					while (index < launched.Count)
					{
						if (isTownsfolk)
						{
							image = (UnityEngine.UI.Image)launched[index].gameObject.GetComponent(typeof(UnityEngine.UI.Image));
							image.color = new UnityEngine.Color(UnityEngine.Random.Range(0.85f, 1f), UnityEngine.Random.Range(0.85f, 1f), UnityEngine.Random.Range(0.85f, 1f), 1f);
							// Keeps the launch height so the hop oscillates around it and can be
							// restored when the sprite is pooled again.
							baseHeights[index] = launched[index].anchoredPosition.y;
							speeds[index] = UnityEngine.Random.Range(8f, 20f);
							amplitudes[index] = UnityEngine.Random.Range(3f, 5f);
							image.sprite = game.BackdropUnitSprites[UnityEngine.Random.Range(0, game.BackdropUnitSprites.Length)];
							// The start position is skewed to the right of centre. For a pane 400
							// wide, x falls between -120 and 180.
							startX = UnityEngine.Random.Range(-0.6f, 0.9f) * game.BuildingSpritePane.rect.width / 2;
							position = launched[index].anchoredPosition;
							position.x = startX;
							launched[index].anchoredPosition = position;
						}
						else
						{
							baseHeights[index] = launched[index].anchoredPosition.y;
							// Lower sprites hop higher. At y = -16 the amplitude is 1 + 1 * 15 =
							// 16, and at y = 34 it is 1.
							amplitudes[index] = 1f + (1f - (launched[index].anchoredPosition.y + 16) / 50) * 15f;
							startAngles[index] = UnityEngine.Random.Range(-50, 50);
							spinSpeeds[index] = UnityEngine.Random.Range(-100f, 100f);
							((UnityEngine.UI.Image)launched[index].gameObject.GetComponent(typeof(UnityEngine.UI.Image))).color = new UnityEngine.Color(UnityEngine.Random.Range(0.8f, 1f), UnityEngine.Random.Range(0.8f, 1f), UnityEngine.Random.Range(0.8f, 1f), 1f);
							startX = UnityEngine.Random.Range(-0.8f, 0.8f) * game.BuildingSpritePane.rect.width / 2;
							position = launched[index].anchoredPosition;
							position.x = startX;
							launched[index].anchoredPosition = position;
						}
						index++;
					}
					// elapsed drives all sine phases. anyMoved starts true so the first pass runs,
					// and gone marks sprites already sent back to the pool.
					elapsed = default(float);
					anyMoved = true;
					gone = new bool[launched.Count];
					break;
				}
				// anyMoved is true only if some sprite moved on the previous pass. The coroutine
				// finishes once every sprite has left the screen.
				if (!anyMoved)
				{
					YieldDefault(1);
					return false;
				}
				anyMoved = false;
				elapsed += UnityEngine.Time.deltaTime;
				index = 0;
				while (index < launched.Count)
				{
					// A sprite keeps moving while it is active and still right of the left pane
					// edge minus 100 canvas-scaled units. A sprite deactivated by other code is
					// also treated as finished here.
					if (launched[index].gameObject.activeSelf && !(launched[index].anchoredPosition.x <= -game.TheCanvas.scaleFactor * game.BuildingSpritePane.rect.width / 2 - 100 * game.TheCanvas.scaleFactor))
					{
						if (!gone[index])
						{
							anyMoved = true;
							if (isTownsfolk)
							{
								// Townsfolk add 7 times their speed to the foreground speed. With speeds in
								// 8..20, that is 56..140 extra units per second.
								movedX = launched[index].anchoredPosition.x - (game.ForegroundMoveSpeed * UnityEngine.Time.deltaTime + speeds[index] * UnityEngine.Time.deltaTime * 7f);
								position = launched[index].anchoredPosition;
								position.x = movedX;
								launched[index].anchoredPosition = position;
								// The absolute sine keeps townsfolk hops at or above their base
								// height.
								bounceY = baseHeights[index] + UnityEngine.Mathf.Abs(UnityEngine.Mathf.Sin(elapsed * speeds[index])) * amplitudes[index];
								position = launched[index].anchoredPosition;
								position.y = bounceY;
								launched[index].anchoredPosition = position;
							}
							else if (isResource)
							{
								if (!hopFrozen[index])
								{
									// A resource swings on a full sine at 15 radians per second,
									// spinning from its random start angle as it goes.
									bounceY = baseHeights[index] + UnityEngine.Mathf.Sin(elapsed * 1f * 15f) * amplitudes[index];
									position = launched[index].anchoredPosition;
									position.y = bounceY;
									launched[index].anchoredPosition = position;
									launched[index].localRotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0f, 0f, startAngles[index] + elapsed * spinSpeeds[index]));
								}
								// Once the sine takes the resource below its base (after about pi
								// / 15, roughly 0.21 s), bounce and spin stop for good. It then
								// keeps its last height and angle and only drifts.
								if (!(launched[index].anchoredPosition.y >= baseHeights[index]))
								{
									hopFrozen[index] = true;
								}
								movedX = launched[index].anchoredPosition.x - game.ForegroundMoveSpeed * UnityEngine.Time.deltaTime;
								position = launched[index].anchoredPosition;
								position.x = movedX;
								launched[index].anchoredPosition = position;
							}
							else
							{
								movedX = launched[index].anchoredPosition.x - game.ForegroundMoveSpeed * UnityEngine.Time.deltaTime;
								position = launched[index].anchoredPosition;
								position.x = movedX;
								launched[index].anchoredPosition = position;
							}
						}
					}
					else
					{
						// Restores the start height before the sprite returns to the pool, so the
						// next launch reads the original y in baseHeights.
						if (isTownsfolk || isResource)
						{
							restoredY = baseHeights[index];
							position = launched[index].anchoredPosition;
							position.y = restoredY;
							launched[index].anchoredPosition = position;
						}
						launched[index].gameObject.SetActive(false);
						gone[index] = true;
					}
					index++;
				}
				// Yields so Unity resumes the coroutine on the next frame in state 2.
				return YieldDefault(2);
			}
		}
	}

	/// <summary>
	/// Asks the raid endpoint for raid data in the background, sending the device ID and the saved
	/// CrewID.
	/// </summary>
	[System.Serializable]
	internal sealed class SecretRaidDataGenerator : Boo.Lang.GenericGenerator<WWW>
	{
		internal Game game;

		/// <summary>
		/// The generator only stores its argument, and each GetEnumerator call builds a fresh
		/// enumerator that starts from the default state.
		/// </summary>
		public SecretRaidDataGenerator(Game self_)
		{
			game = self_;
		}

		public override System.Collections.Generic.IEnumerator<WWW> GetEnumerator()
		{
			return new Enumerator(game);
		}

		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, System.Collections.IEnumerator
		{
			internal WWWForm form;

			internal WWW request;

			internal string[] parts;

			internal Game game;

			public Enumerator(Game self_)
			{
				game = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Runs after the request finishes. A raid is scheduled only when there is no
					// error and the reply splits into exactly five fields, and the whole reply
					// text is passed on, not the split parts.
					if (string.IsNullOrEmpty(request.error))
					{
						parts = Regex.Split(request.text, "`");
						if (parts.Length == 5)
						{
							game.ScheduleRaidFromData(request.text);
						}
					}
					// The counter is reset to -120 whether the request succeeded or not.
					game.AsyncRaidDataGrabCounter = -120;
					YieldDefault(1);
					return false;
				default:
					form = new WWWForm();
					form.AddField("DeviceID", Settings.DeviceID);
					form.AddField("CrewID", Saver.GetInt("CrewID").ToString());
					request = new WWW("http://api.example/System/CivTapper/Raid.php", form);
					// Yielding the WWW makes Unity resume this coroutine only once the request is
					// done, landing in state 2.
					return Yield(2, request);
				}
			}
		}
	}

	/// <summary>
	/// Matchmaking for a raid. It shows a loading panel with a randomly paced counter, then either
	/// invades with the server's reply or shows a failure popup.
	/// </summary>
	[System.Serializable]
	internal sealed class TryRaidGenerator : Boo.Lang.GenericGenerator<WWW>
	{
		internal int civSize;

		internal Game game;

		public TryRaidGenerator(int CivSize, Game self_)
		{
			civSize = CivSize;
			game = self_;
		}

		public override System.Collections.Generic.IEnumerator<WWW> GetEnumerator()
		{
			return new Enumerator(civSize, game);
		}

		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, System.Collections.IEnumerator
		{
			internal float elapsed;

			internal bool cancelled;

			/// <summary>
			/// Units per second added to searchedCount. It is re-rolled in 0..100 at random
			/// intervals, so the searched figure climbs unevenly.
			/// </summary>
			internal float searchRate;

			internal float searchedCount;

			internal int matchesFound;

			/// <summary>
			/// Nothing is counted until elapsed passes this random delay of 0.1..1 s.
			/// </summary>
			internal float startDelay;

			/// <summary>
			/// Unity's integer Random.Range excludes its maximum, so this is 2, 3 or 4.
			/// </summary>
			internal int matchesToFind;

			internal float nextMatchTime;

			internal float nextRateChange;

			internal WWWForm form;

			internal WWW request;

			internal string[] parts;

			internal int civSize;

			internal Game game;

			public Enumerator(int CivSize, Game self_)
			{
				civSize = CivSize;
				game = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				// State 2 is the first resume after the request and state 3 is each later frame.
				// Both run the shared logic below.
				case 2:
				case 3:
					break;
				default:
					game.CustomLoading(Loc.L("Finding match"));
					elapsed = default(float);
					cancelled = default(bool);
					searchRate = UnityEngine.Random.Range(0f, 100f);
					searchedCount = default(float);
					matchesFound = default(int);
					startDelay = UnityEngine.Random.Range(0.1f, 1f);
					matchesToFind = UnityEngine.Random.Range(2, 5);
					game.CustomLoadingMatchText.gameObject.SetActive(true);
					game.CustomLoadingMatchText.text = "0/0";
					nextMatchTime = UnityEngine.Random.Range(startDelay, 1.5f);
					nextRateChange = UnityEngine.Random.Range(startDelay, 1f);
					form = new WWWForm();
					form.AddField("DeviceID", Settings.DeviceID);
					request = new WWW("http://api.example/System/CivTapper/Raid.php", form);
					return Yield(2, request);
				}
				// A request error skips the counter animation and goes straight to cleanup.
				// English players get a literal message, and other languages get the localised
				// key.
				if (_state == 2 && !string.IsNullOrEmpty(request.error))
				{
					if (Settings.Language != "English")
					{
						game.Popup(Loc.L("MatchmakingFailed"));
					}
					else
					{
						game.Popup("Matchmaking failed. Please check your internet connection and try again later.");
					}
				}
				else if (matchesFound < matchesToFind)
				{
					elapsed += UnityEngine.Time.deltaTime;
					if (!(elapsed <= startDelay))
					{
						// Each time elapsed passes nextMatchTime, one match is counted and the
						// next is scheduled 0..2 s later. With matchesToFind = 3, three such
						// crossings end the loop.
						if (!(elapsed <= nextMatchTime))
						{
							matchesFound++;
							nextMatchTime = elapsed + UnityEngine.Random.Range(0f, 2f);
						}
						if (!(elapsed <= nextRateChange))
						{
							nextRateChange = elapsed + UnityEngine.Random.Range(0f, 0.5f);
							searchRate = UnityEngine.Random.Range(0f, 100f);
						}
						searchedCount += searchRate * UnityEngine.Time.deltaTime;
					}
					// Displays found and searched counts, for example "2/137".
					game.CustomLoadingMatchText.text = matchesFound.ToString() + "/" + UnityEngine.Mathf.Round(searchedCount).ToString();
					// Closing the loading menu does not stop the animation early. It only sets
					// cancelled, which blocks the invade once the counting is done.
					if (!game.CustomLoadingMenu.activeInHierarchy)
					{
						cancelled = true;
					}
					return YieldDefault(3);
				}
				// A reply is used only if there was no cancel and no error. parts[4] must be an
				// integer string, because int.Parse throws on anything else.
				if (!cancelled && string.IsNullOrEmpty(request.error))
				{
					parts = Regex.Split(request.text, "`");
					if (parts.Length == 5)
					{
						// Fields 1 to 3 and the parsed field 4 go to invade, with field 3
						// upper-cased. Field 0 is not read here.
						game.invade(civSize, parts[1], parts[2], parts[3].ToUpper(), int.Parse(parts[4]));
					}
					else
					{
						game.Popup(Loc.L("MatchmakingFailed"));
					}
				}
				// Every ending path after setup hides the loading menu and counter text here.
				game.CustomLoadingMenu.SetActive(false);
				game.CustomLoadingMatchText.gameObject.SetActive(false);
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Animates the conquest stampede: both armies close in on the centre, clash, then retreat when
	/// the raid ends or is won.
	/// </summary>
	[System.Serializable]
	internal sealed class MoveSpritesGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal Game game;

		public MoveSpritesGenerator(Game self_)
		{
			game = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new Enumerator(game);
		}

		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Random 0..1 pair per sprite. y acts as depth: a higher y makes the sprite darker,
			/// smaller, placed higher and drawn behind. x varies how far the sprite travels.
			/// </summary>
			internal Vector2[] offsets;

			/// <summary>
			/// Bob frequency multiplier per sprite, in 0.5..1.
			/// </summary>
			internal float[] speeds;

			internal bool dustStarted;

			internal bool zoomStarted;

			internal bool retreatStarted;

			/// <summary>
			/// Advance factor. It grows by 0.2 per second while the raid is ongoing, and on retreat
			/// it jumps to 1.3 and shrinks.
			/// </summary>
			internal float progress;

			internal Game game;

			public Enumerator(Game self_)
			{
				game = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					break;
				default:
					int yourCount = 0;
					int theirCount = 0;
					RectTransform[] sprites = null;
					int unitType = 0;
					// Fills the four unit pools. The first yourCount entries face right with
					// scale.x 1 and a light tint. The next theirCount entries are mirrored with
					// scale.x -1 and a red tint. Any remaining entries are hidden.
					while (unitType < 4)
					{
						if (unitType == 0)
						{
							yourCount = game.YourSoldierSprites;
							theirCount = game.TheirSoldierSprites;
							sprites = game.ConquestSpriteSoldiers;
						}
						else if (unitType == 1)
						{
							yourCount = game.YourArcherSprites;
							theirCount = game.TheirArcherSprites;
							sprites = game.ConquestSpriteArchers;
						}
						else if (unitType == 2)
						{
							yourCount = game.YourKnightSprites;
							theirCount = game.TheirKnightSprites;
							sprites = game.ConquestSpriteKnights;
						}
						else
						{
							yourCount = game.YourDragonSprites;
							theirCount = game.TheirDragonSprites;
							sprites = game.ConquestSpriteDragons;
						}
						int side = 0;
						UnityEngine.Color tint = default(UnityEngine.Color);
						int index = 0;
						while (index < sprites.Length)
						{
							if (index < yourCount)
							{
								side = 1;
								tint = new UnityEngine.Color(UnityEngine.Random.Range(0.9f, 1f), UnityEngine.Random.Range(0.9f, 1f), UnityEngine.Random.Range(0.9f, 1f), 1f);
							}
							else if (index < yourCount + theirCount)
							{
								side = -1;
								tint = new UnityEngine.Color(UnityEngine.Random.Range(0.95f, 1f), 0.7f, 0.7f, 1f);
							}
							if (index < yourCount + theirCount)
							{
								sprites[index].gameObject.SetActive(true);
								Vector3 scale = sprites[index].transform.localScale;
								scale.x = side;
								sprites[index].transform.localScale = scale;
								((UnityEngine.UI.Image)sprites[index].gameObject.GetComponent(typeof(UnityEngine.UI.Image))).color = tint;
							}
							else
							{
								sprites[index].gameObject.SetActive(false);
							}
							index++;
						}
						unitType++;
					}
					offsets = new Vector2[game.ConquestSpritesAll.Count];
					speeds = new float[game.ConquestSpritesAll.Count];
					int i = 0;
					while (i < game.ConquestSpritesAll.Count)
					{
						offsets[i] = new Vector2(UnityEngine.Random.value, UnityEngine.Random.value);
						((UnityEngine.UI.Image)game.ConquestSpritesAll[i].gameObject.GetComponent(typeof(UnityEngine.UI.Image))).color = ((UnityEngine.UI.Image)game.ConquestSpritesAll[i].gameObject.GetComponent(typeof(UnityEngine.UI.Image))).color * (1f - offsets[i].y * 0.15f);
						UnityEngine.Color color = ((UnityEngine.UI.Image)game.ConquestSpritesAll[i].gameObject.GetComponent(typeof(UnityEngine.UI.Image))).color;
						color.a = 1;
						((UnityEngine.UI.Image)game.ConquestSpritesAll[i].gameObject.GetComponent(typeof(UnityEngine.UI.Image))).color = color;
						// The base size 60x68 shrinks with depth: y = 1 gives 39x44.2. Dragons are
						// then enlarged by 1.35.
						game.ConquestSpritesAll[i].sizeDelta = new Vector2(60f, 68f) * (1f - offsets[i].y * 0.35f);
						if (game.SpriteIsDragon(i))
						{
							game.ConquestSpritesAll[i].sizeDelta = game.ConquestSpritesAll[i].sizeDelta * 1.35f;
						}
						speeds[i] = UnityEngine.Random.Range(0.5f, 1f);
						i++;
					}
					i = 0;
					// For each pair where sprite i has a smaller y but an earlier sibling index, i
					// is moved to j's index so it draws after, and on top of, the deeper sprite.
					while (i < game.ConquestSpritesAll.Count)
					{
						int j = 0;
						while (j < game.ConquestSpritesAll.Count)
						{
							if (!(offsets[i].y >= offsets[j].y) && game.ConquestSpritesAll[i].GetSiblingIndex() < game.ConquestSpritesAll[j].GetSiblingIndex())
							{
								game.ConquestSpritesAll[i].SetSiblingIndex(game.ConquestSpritesAll[j].GetSiblingIndex());
							}
							j++;
						}
						i++;
					}
					game.ConquestSpritePanel.transform.localScale = Vector3.one;
					dustStarted = default(bool);
					zoomStarted = default(bool);
					retreatStarted = default(bool);
					progress = default(float);
					break;
				}
				// Reset every frame. It is set again below if any active sprite is still more than
				// 8 canvas-scaled units from the centre.
				game.TroopsEntering = false;
				int spriteIndex = 0;
				while (spriteIndex < game.ConquestSpritesAll.Count)
				{
					if (game.ConquestSpritesAll[spriteIndex].gameObject.activeInHierarchy)
					{
						int direction;
						// Your sprites (scale.x 1) get direction -1 and approach from the left,
						// and theirs get +1 from the right. When the raid is over or won the sign
						// is inverted.
						if (!(game.ConquestSpritesAll[spriteIndex].transform.localScale.x >= 0f))
						{
							direction = 1;
						}
						else
						{
							direction = -1;
						}
						if (!game.raiding.raiding || game.raiding.victory)
						{
							direction = direction * -1;
						}
						// The start point is half the canvas width plus up to 200, scaled by (1 +
						// 0.3x - progress). With width 800 and offsets 0, a sprite starts at 600
						// and reaches the centre at progress 1, which takes 5 s.
						float targetX = (game.TheCanvasRect.sizeDelta.x / 2 + (1f - offsets[spriteIndex].y * 1f) * 200) * (1f + offsets[spriteIndex].x * 0.3f - progress) * direction;
						Vector2 position = game.ConquestSpritesAll[spriteIndex].anchoredPosition;
						position.x = targetX;
						game.ConquestSpritesAll[spriteIndex].anchoredPosition = position;
						// Clamping to the sprite's own side keeps it from crossing the centre once
						// the factor turns negative.
						if (direction == -1)
						{
							float clampedX = Mathf.Clamp(game.ConquestSpritesAll[spriteIndex].anchoredPosition.x, -99999f, 0f);
							position = game.ConquestSpritesAll[spriteIndex].anchoredPosition;
							position.x = clampedX;
							game.ConquestSpritesAll[spriteIndex].anchoredPosition = position;
						}
						else
						{
							float clampedX = Mathf.Clamp(game.ConquestSpritesAll[spriteIndex].anchoredPosition.x, 0f, 99999f);
							position = game.ConquestSpritesAll[spriteIndex].anchoredPosition;
							position.x = clampedX;
							game.ConquestSpritesAll[spriteIndex].anchoredPosition = position;
						}
						if (game.SpriteIsDragon(spriteIndex))
						{
							// Dragons fly higher and sway. The extra 65 of lift fades out as
							// progress goes from 0.85 to about 1.18, so they land for the clash.
							float targetY = -2 + offsets[spriteIndex].y * 40 + Mathf.Sin(speeds[spriteIndex] * progress * 20) * 10 * (1f - offsets[spriteIndex].y * 0.5f) + 65 * (1f - Mathf.Clamp((progress - 0.85f) * 3f, 0f, 1f));
							position = game.ConquestSpritesAll[spriteIndex].anchoredPosition;
							position.y = targetY;
							game.ConquestSpritesAll[spriteIndex].anchoredPosition = position;
						}
						else
						{
							float targetY = -16 * game.TheCanvas.scaleFactor + offsets[spriteIndex].y * 48 + Mathf.Abs(Mathf.Sin(speeds[spriteIndex] * progress * 80) * 5 * (1f - offsets[spriteIndex].y * 0.5f));
							position = game.ConquestSpritesAll[spriteIndex].anchoredPosition;
							position.y = targetY;
							game.ConquestSpritesAll[spriteIndex].anchoredPosition = position;
						}
						// The first sprite to come within 8 scaled units of the centre starts the
						// dust and battle fade, once per run.
						if (!(Mathf.Abs(game.ConquestSpritesAll[spriteIndex].anchoredPosition.x) <= 8 * game.TheCanvas.scaleFactor))
						{
							game.TroopsEntering = true;
						}
						else if (!dustStarted)
						{
							dustStarted = true;
							game.StartCoroutine_Auto(game.SpawnDust());
							game.StartCoroutine_Auto(game.FadeInBattle());
						}
						// Added after the clamp, so sprites at the centre still sit up to 20
						// scaled units apart, each on its own side.
						float spreadX = game.ConquestSpritesAll[spriteIndex].anchoredPosition.x + Mathf.Abs(offsets[spriteIndex].x) * direction * 20 * game.TheCanvas.scaleFactor;
						position = game.ConquestSpritesAll[spriteIndex].anchoredPosition;
						position.x = spreadX;
						game.ConquestSpritesAll[spriteIndex].anchoredPosition = position;
					}
					spriteIndex++;
				}
				// The backdrop zoom starts once, when progress passes 0.8. Any zoom already
				// running is stopped first.
				if (!(progress <= 0.8f) && !zoomStarted)
				{
					zoomStarted = true;
					game.StopCoroutine("BackdropZoom");
					game.StartCoroutine("BackdropZoom", 1.3f);
				}
				if (game.raiding.raiding && !game.raiding.victory)
				{
					progress += UnityEngine.Time.deltaTime * 0.2f;
				}
				else
				{
					// On retreat each scale is flipped so sprites face outward. The flip and the
					// inverted sign cancel, so each sprite keeps its side and retraces its path.
					// From progress 1.3 it takes about 1.5 s before a sprite with x offset 0
					// leaves the centre.
					if (!retreatStarted)
					{
						progress = 1.3f;
						retreatStarted = true;
						spriteIndex = 0;
						while (spriteIndex < game.ConquestSpritesAll.Count)
						{
							float flippedX = game.ConquestSpritesAll[spriteIndex].transform.localScale.x * -1f;
							Vector3 scale = game.ConquestSpritesAll[spriteIndex].transform.localScale;
							scale.x = flippedX;
							game.ConquestSpritesAll[spriteIndex].transform.localScale = scale;
							spriteIndex++;
						}
						game.StartCoroutine_Auto(game.FadeOutStampede());
					}
					progress -= UnityEngine.Time.deltaTime * 0.2f;
				}
				// MoveNext never returns false past setup, so this coroutine runs until it is
				// stopped from outside.
				return YieldDefault(2);
			}
		}
	}

	[System.Serializable]
	internal sealed class SpawnDustGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal Game game;

		public SpawnDustGenerator(Game self_)
		{
			game = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(game);
		}

		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal Game game;

			public Enumerator(Game self_)
			{
				game = self_;
			}

			/// <summary>
			/// While the raid is ongoing and not won, it hides ConquestDust, waits 0.1..0.3 s, then
			/// starts MoveDust on the next dust rect. It ends once the raid stops or is won.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					game.StartCoroutine_Auto(game.MoveDust(game.ConquestDustIndex));
					game.ConquestDustIndex = game.ConquestDustIndex + 1;
					// Cycles through the rects. With 6 rects the index runs 0 to 5 and then back
					// to 0.
					if (game.ConquestDustIndex >= game.ConquestDustRects.Length)
					{
						game.ConquestDustIndex = 0;
					}
					break;
				}
				if (game.raiding.raiding && !game.raiding.victory)
				{
					game.ConquestDust.SetActive(false);
					return Yield(2, new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.3f)));
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	[System.Serializable]
	internal sealed class SlideInGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal Game game;

		public SlideInGenerator(Game self_)
		{
			game = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new Enumerator(game);
		}

		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal Game game;

			public Enumerator(Game self_)
			{
				game = self_;
			}

			/// <summary>
			/// Every frame it scrolls active ticker rects right by part of AmountToScroll. It never
			/// finishes on its own.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
				{
					return false;
				}
				if (!(game.AmountToScroll <= 0))
				{
					// A tenth of the remaining amount, kept within 1..14. A remaining 50 gives 5,
					// 300 gives 14, and 4 gives 1.
					float step = Mathf.Clamp(game.AmountToScroll / 10, 1f, 14f);
					for (int index = 0; index < game.TickerRects.Length; index++)
					{
						if (game.TickerRects[index].active)
						{
							float scrolledX = game.TickerRects[index].anchoredPosition.x + step;
							UnityEngine.Vector2 position = game.TickerRects[index].anchoredPosition;
							position.x = scrolledX;
							game.TickerRects[index].anchoredPosition = position;
						}
						// A rect more than 10 units past the canvas width is deactivated, whether
						// or not it moved this frame.
						if (!(game.TickerRects[index].anchoredPosition.x <= ((RectTransform)game.TheCanvasRect.GetComponent(typeof(RectTransform))).sizeDelta.x + 10f))
						{
							game.TickerRects[index].gameObject.SetActive(false);
						}
					}
					// Because the step is at least 1, a small remainder goes past zero, and it is
					// floored at 0 below.
					game.AmountToScroll = game.AmountToScroll - step;
					if (!(game.AmountToScroll >= 0))
					{
						game.AmountToScroll = 0;
					}
				}
				return YieldDefault(2);
			}
		}
	}

	[System.Serializable]
	internal sealed partial class ExtraSlideGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal int index;

		internal float previousWidth;

		internal Game game;

		/// <summary>
		/// Stores the start index and previous width so each GetEnumerator call builds a fresh
		/// ExtraSlideEnumerator with the same starting values.
		/// </summary>
		public ExtraSlideGenerator(int Index, float PreviousWidth, Game self_)
		{
			index = Index;
			previousWidth = PreviousWidth;
			game = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new ExtraSlideEnumerator(index, previousWidth, game);
		}
	}
}
