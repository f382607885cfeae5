/*
 * Each public method builds a generator bound to this Game and returns a new enumerator from it,
 * so every call steps through its own state. HandleBuildingSpriteGenerator keeps the sprites and
 * amount for the enumerator it creates. ExtraSlideEnumerator shifts a ticker entry once its width
 * has settled, and MobFightAction resolves one attacker against one combatant.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The methods that start the generator classes of Game.Closures.cs and Game.Coroutines.cs, and
// the other halves of some of those classes and MobAttack's fight step.
public partial class Game : MonoBehaviour
{
	public virtual IEnumerator SlideIn() { return new SlideInGenerator(this).GetEnumerator(); }

	public virtual IEnumerator FlashNotifications() { return new NotificationPulse(this).GetEnumerator(); }

	public virtual IEnumerator SecretRaidData() { return new SecretRaidDataGenerator(this).GetEnumerator(); }

	public virtual IEnumerator TryRaid(int CivSize) { return new TryRaidGenerator(CivSize, this).GetEnumerator(); }

	public virtual IEnumerator MoveSprites() { return new MoveSpritesGenerator(this).GetEnumerator(); }

	public virtual IEnumerator SpawnDust() { return new SpawnDustGenerator(this).GetEnumerator(); }

	public virtual IEnumerator ExtraSlide(int Index, float PreviousWidth) { return new ExtraSlideGenerator(Index, PreviousWidth, this).GetEnumerator(); }

	public virtual IEnumerator HandleBuildingSprite(RectTransform[] Sprites, int Amount) { return new HandleBuildingSpriteGenerator(Sprites, Amount, this).GetEnumerator(); }

	[Serializable]
	internal sealed partial class HandleBuildingSpriteGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal RectTransform[] sprites;
		internal int amount;
		internal Game game;

		public HandleBuildingSpriteGenerator(RectTransform[] Sprites, int Amount, Game self_)
		{
			sprites = Sprites;
			amount = Amount;
			game = self_;
		}

		/// <summary>
		/// Hands the same sprites array, not a copy, to each enumerator it creates.
		/// </summary>
		public override IEnumerator<object> GetEnumerator() { return new HandleBuildingSpriteEnumerator(sprites, amount, game); }

		internal sealed partial class HandleBuildingSpriteEnumerator
		{
			internal bool isTownsfolk, isResource, anyMoved;
			internal List<RectTransform> launched;
			internal int index;
			internal float[] baseHeights, speeds, amplitudes, startAngles, spinSpeeds;
			internal bool[] hopFrozen, gone;
			internal Image image;
			internal float elapsed, startX, movedX, bounceY, restoredY;
			internal Vector2 position;
			internal RectTransform[] sprites;
			internal int amount;
			internal Game game;

			public HandleBuildingSpriteEnumerator(RectTransform[] Sprites, int Amount, Game self_)
			{
				sprites = Sprites;
				amount = Amount;
				game = self_;
			}
		}
	}

	/// <summary>
	/// One frame after a repeated ticker line got its count, the entry has its new width: it and
	/// AmountToScroll move by the difference, so the line keeps its gap to the next one.
	/// </summary>
	[Serializable]
	internal sealed class ExtraSlideEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
	{
		internal int index;
		internal float previousWidth;
		internal Game game;

		public ExtraSlideEnumerator(int Index, float PreviousWidth, Game self_)
		{
			index = Index;
			previousWidth = PreviousWidth;
			game = self_;
		}

		/// <summary>
		/// Runs in three states. The first call yields and moves to state 2, the second does the
		/// width adjustment and ends in state 1, and any later call returns false. Run as a
		/// coroutine, the adjustment therefore happens one frame after the call.
		/// </summary>
		public override bool MoveNext()
		{
			switch (_state)
			{
			case 1:
				return false;
			case 2:
				// Worked case: an entry that was 120 wide and now measures 150 gives 30, so
				// AmountToScroll grows by 30 and the entry moves 30 to the left.
				float difference = game.TickerRects[index].sizeDelta.x - previousWidth;
				game.AmountToScroll += difference;
				Vector2 position = game.TickerRects[index].anchoredPosition;
				position.x -= difference;
				game.TickerRects[index].anchoredPosition = position;
				YieldDefault(1);
				return false;
			default:
				return YieldDefault(2);
			}
		}
	}

	/// <summary>
	/// MobAttack's per-combatant step, the same as doMobs' inner one.
	/// </summary>
	[Serializable]
	internal class MobFightAction
	{
		internal Game.AttackerRef attackerRef;
		internal Game game;

		public MobFightAction(Game.AttackerRef a, Game b)
		{
			attackerRef = a;
			game = b;
		}

		/// <summary>
		/// After the fight, a positive doAttritions result sets both the attacker's and the
		/// combatant's counts to 0; otherwise an attacker with any count left runs its onWin.
		/// </summary>
		public void Invoke(CivObj combatant)
		{
			game.doFight(attackerRef.attacker, combatant);
			if (game.doAttritions(attackerRef.attacker, combatant) > 0)
			{
				attackerRef.attacker.owned = 0;
				combatant.owned = 0;
			}
			else if (attackerRef.attacker.owned > 0)
				attackerRef.attacker.onWin();
		}
	}
}
