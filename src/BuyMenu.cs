/*
 * Runs the upgrade shop. Each Update polls the buttons in a fixed order, and the first button that
 * reports activation is handled and ends the call, so at most one purchase happens per update.
 * Purchases spend the caller's money and change either the headquarters or the caller's click
 * damage. The headquarters is taken from the first entry of buildings, and both money and click
 * damage are passed by reference. All buttons share one tooltip: Update hides it at the start of
 * each call, and HandleControl shows it again, so Draw displays it only if a button reported state
 * 1 during the latest Update.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OffenseDefense
{
    class BuyMenu
	{

		#region Vars
		/// <summary>
		/// Fixed prices for a repair and a repair guy. The click damage and gunman prices are
		/// fields instead, because purchases raise them.
		/// </summary>
		const ushort cuRepair = 25, cuRepairMan = 500;
		ToolTip tooltip;
		uint cuClickDamage = 100, cuExtraGunman = 500;
		Button back, uHealth, uExtraGunman, uRepair, uClickDamage, uRepairMan, uBulletSpeed, uBulletDamage;
		/// <summary>
		/// Purchase counters that drive the price steps for click damage and gunmen. nuExtraGuy
		/// restarts at zero after every tenth gunman.
		/// </summary>
		ushort nuClickDamage = 0;
		byte nuExtraGuy = 0;
		public bool show = false;
		#endregion


		#region Methods
		/// <summary>
		/// Rewrites the repair tooltip, with the given health cut to a whole number. The repair
		/// handler in Update never touches this text, so it changes only through this method.
		/// </summary>
		public void HealthChanged(float health)
		{
			uRepair.toolTipText = "Repair the headquarter by 50.\nCurrently: " + ((long)health) + "\nCost: " + cuRepair;
		}

		public BuyMenu(GraphicsDevice dev)
		{
			back = new Button(dev, Color.DarkRed, Color.White, new Vector2(700, 16), "Back", 8, 80, "Return to game(it's still going on, thought)", 22, false);
			uHealth = new Button(dev, Color.Red, Color.White, new Vector2(20, 40), "Upgrade health", 5, 200, "Upgrade the headquarters's health by 100.\nCurrently: 100\nCost: 25", 22, false);
			uExtraGunman = new Button(dev, Color.Blue, Color.White, new Vector2(20, 70), "Add gunman", 5, 200, "Add another gunman to the headquarter.\nCurrently: 0\nCost: " + cuExtraGunman, 22, false);
			// This text stays until HealthChanged first replaces it.
			uRepair = new Button(dev, Color.Red, Color.White, new Vector2(20, 100), "Repair", 5, 200, "OH GOSH SOMETHING WENT TERRIBLY WRONG!\nYou shouldn't be able to see this, :p", 22, false);
			uRepairMan = new Button(dev, Color.Green, Color.Black, new Vector2(20, 130), "Repair guy", 5, 200, "A guy that repairs your base!\nCurrently: 0\nCost: " + cuRepairMan, 22, false);
			uBulletSpeed = new Button(dev, Color.Bisque, Color.Black, new Vector2(250, 40), "Faster arrows", 5, 200, "Your arrows are sooo lame... Upgrade your bows to make 'em faster!\nCurrently: 0.59\nCost: 100", 22, false);
			uBulletDamage = new Button(dev, Color.Bisque, Color.Black, new Vector2(250, 70), "Better arrows", 5, 200, "Upgrade your arrows, so that they have a sharper point,\nso that they do more damage!\nCurrently: 3\nCost: 500", 22, false);
			// Anchored to the bottom edge: 450 - 50 - 2 puts it at y 398.
			uClickDamage = new Button(dev, Color.RoyalBlue, Color.White, new Vector2(20, Main.ScreenHeight - 50 - 2), "Upgrade click damage", 5, 300, "Upgrade click damage by one!\nCurrently: 5\nCost: " + cuClickDamage, 22, false);
			tooltip = new ToolTip();
		}

		public void Update(Vector2 mouse, bool down, ref List<Building> buildings, GraphicsDevice dev, ref ulong money, ref float clickDamage)
		{
			tooltip.Position = mouse;
			tooltip.draw = false;

			// Back closes the menu and returns before any other button is polled.
			if (HandleControl(mouse, down, dev, back)) //Back
			{
				show = false;
				return;
			}

			// The headquarters must be the first building. Any other type there makes the cast
			// throw.
			var hq = (Headquarter)buildings[0];

			if (HandleControl(mouse, down, dev, uHealth)) //health
			{
				// Each price check comes before the subtraction, so the unsigned money never wraps
				// below zero.
				if (hq.HealthUpgradeCosts <= money)
				{
					money -= hq.HealthUpgradeCosts;
					hq.UpgradeHealth();
					uHealth.toolTipText = "Upgrade the headquarters's maximum health by 100.\nCurrently: " + hq.MaxHealth + "\nCost: " + hq.HealthUpgradeCosts;
				}
				return;
			}

			if (HandleControl(mouse, down, dev, uExtraGunman)) //add gunman
			{
				if (money >= cuExtraGunman)
				{
					hq.peopleWhoAreShooting++;
					money -= cuExtraGunman;
					nuExtraGuy++;

					// Every tenth gunman raises the price by 250. The first ten cost 500 each, the
					// next ten 750, and so on.
					if (nuExtraGuy > 9)
					{
						cuExtraGunman += 250;
						nuExtraGuy = 0;
					}

					uExtraGunman.toolTipText = "Add another gunman to the headquarter.\nCurrently: " + hq.peopleWhoAreShooting + "\nCost: " + cuExtraGunman;
				}
				
				return;
			}

			if (HandleControl(mouse, down, dev, uRepair)) //repair
			{
				// Nothing is charged while health is already at its maximum.
				if (hq.health < hq.MaxHealth && money >= cuRepair)
				{
					money -= cuRepair;
					hq.Repair(50);
				}
				return;
			}

			if (HandleControl(mouse, down, dev, uClickDamage)) //clickers
			{
				if (money >= cuClickDamage)
				{

					money -= cuClickDamage;
					clickDamage++;
					// The price rises by 5 per purchase, and from the sixth purchase on it also
					// rises by five times the earlier purchase count. Purchases one to five pay
					// 100, 105, 110, 115 and 120. The sixth pays 125 and leaves the price at 130 +
					// 25 = 155, and the seventh leaves it at 160 + 30 = 190.
					cuClickDamage += 5;

					if (nuClickDamage >= 5)
						cuClickDamage += (uint)(nuClickDamage * 5);

                    nuClickDamage++;
					
					uClickDamage.toolTipText = "Upgrade click damage by one!\nCurrently: " + clickDamage + "\nCost: " + cuClickDamage;
				}
				return;
			}

			if (HandleControl(mouse, down, dev, uRepairMan))
			{
				if (money >= cuRepairMan)
				{
					money -= cuRepairMan;
					hq.repairGuys++;
					uRepairMan.toolTipText = "A guy that repairs your base!\nCurrently: " + hq.repairGuys + "\nCost: " + cuRepairMan;
				}
				return;
			}

            if (HandleControl(mouse, down, dev, uBulletSpeed))
			{
				// Purchases are accepted while the speed is at most 2.8, and each adds 0.5. A
				// speed of 2.5 becomes 3.0, which shows the limit text through the early return
				// below and blocks every later purchase.
				if (money >= 100 && hq.bulletSpeed <= 2.8f)
				{
					money -= 100;
					hq.bulletSpeed += 0.50f;

					if (hq.bulletSpeed > 2.8f)
					{
						uBulletSpeed.toolTipText = "Hey! We can't go faster than the speed of light, eh?";
						return;
					}

					uBulletSpeed.toolTipText = "Your arrows are sooo lame... Upgrade your bows to make 'em faster!\nCurrently: " + hq.bulletSpeed + "\nCost: 100";
				}

				return;
			}

			// This last handler reaches the end of the method instead of returning, which has the
			// same effect.
			if (HandleControl(mouse, down, dev, uBulletDamage)) //arrow damage
			{
				if (money >= hq.BulletDamageUpgradeCosts)
				{
					money -= hq.BulletDamageUpgradeCosts;
					hq.UpgradeBulletDamage();
					uBulletDamage.toolTipText = "Upgrade your arrows, so that they have a sharper point,\nso that they do more damage!\nCurrently: " + hq.bulletDamage + "\nCost: " + hq.BulletDamageUpgradeCosts;
				}

			}
		}

		/// <summary>
		/// Maps the button's Pressed result. A 1 loads the button's text into the shared tooltip
		/// and counts as not activated, a 2 counts as activated, and any other value counts as
		/// neither.
		/// </summary>
		private bool HandleControl(Vector2 mouse, bool down, GraphicsDevice dev, Button b)
		{
			switch (b.Pressed(mouse, down))
			{
				case 1:
                    tooltip.SetText(b.toolTipText, dev, new Color(122, 122, 122, 122), Color.MediumPurple, 11, 18);
					return false;
				case 2:
					return true;
				default:
					return false;
			}
		}

		public void Draw(SpriteBatch sb, SpriteFont font)
		{
			back.Draw(sb, font);
			uHealth.Draw(sb, font);
			uExtraGunman.Draw(sb, font);
			uRepair.Draw(sb, font);
			uClickDamage.Draw(sb, font);
			uRepairMan.Draw(sb, font);
			uBulletSpeed.Draw(sb, font);
			uBulletDamage.Draw(sb, font);

			// Drawn after the buttons so the box lies on top of them.
			if (tooltip.draw)
				tooltip.Draw(sb, font);
		}
		#endregion
		
	}
}
