/*
 * Drives the ammo display. InitBulletInfo chooses sprite names for the mission's gun type and
 * shows one sprite per remaining bullet; a negative count shows a full row plus the infinite
 * marker. UpdateBulletInfo refreshes the row and label and sets flashing when fewer than four
 * bullets remain. Update then blinks the flash sprites through FlashBullets, which reads the
 * bulletsLeft and lastFlash fields.
 */
using UnityEngine;

public class BulletGui : MonoBehaviour 
{
	public UISprite[] ArrayOfBullets;
	public UISprite[] ArrayOfFlashBullets;
	public UISprite BulletInfinite;
	public UISprite EmptyBullets;
	public UILabel BulletLabel;
	
	private bool isFlashing = false;
	private float flashSpeed = 0.2f;
	
	private int bulletsLeft = 0;
	private float lastFlash = 0;

	public void InitBulletInfo(int noOfBullets)
	{
		bulletsLeft = noOfBullets;
		
		string bulletsName = string.Empty;
		string bulletsBackground = string.Empty;
		string flashName = string.Empty;
		
		if (MissionManager.Instance.MissionGuntype == MissionManager.GunType.Assault)
		{
			bulletsName = "Bullets_AK";
			bulletsBackground = "Bullets-Back_AK";
			flashName = "Ak-flash";
		}
		else if (MissionManager.Instance.MissionGuntype == MissionManager.GunType.Shotgun)
		{
			bulletsName = "Bullets_Shotgun";
			bulletsBackground = "Bullets-Back_Shotgun";
			flashName = "Shotgun-flash";
		}
		else if (MissionManager.Instance.MissionGuntype == MissionManager.GunType.Sniper)
		{
			bulletsName = "Bullets_Sniper";
			bulletsBackground = "Bullets-Back_Sniper";
			flashName = "Sniper-flash";
		}
		
		// Checked after the gun type so the missile sprites replace the bullet and background
		// names; the flash sprite name keeps the gun-type choice.
		if (MissionManager.Instance.IsBoomGunActive == true)
		{
			bulletsName = "Bullets_Missile";
			bulletsBackground = "Bullets_Missile";
		}
		
		// A negative count means unlimited ammo. Zero still takes this branch, hides every bullet
		// sprite and shows x0.
		if (noOfBullets > -1)
		{
			for(int i = 0; i < ArrayOfBullets.Length; i++)
			{
				ArrayOfBullets[i].spriteName = bulletsName;
				ArrayOfBullets[i].enabled = i < noOfBullets;
				// Indexed by the same i, so ArrayOfFlashBullets must be at least as long as
				// ArrayOfBullets.
				ArrayOfFlashBullets[i].spriteName = flashName;
			}
			
			BulletLabel.text = "x" + noOfBullets;
			BulletLabel.enabled = true;
		}
		else
		{
			for(int i = 0; i < ArrayOfBullets.Length; i++)
			{
				ArrayOfBullets[i].spriteName = bulletsName;
				ArrayOfBullets[i].enabled = true;
				ArrayOfFlashBullets[i].spriteName = flashName;
			}
			BulletInfinite.enabled = true;
			BulletLabel.enabled = false;
		}
		
		EmptyBullets.spriteName = bulletsBackground;
	}
	
	public void UpdateBulletInfo(int noOfBullets)
	{
		bulletsLeft = noOfBullets;
		
		// Unlimited ammo leaves the sprites, the label and the flashing state as they are.
		if (bulletsLeft < 0)
			return;
		
		for(int i = 0; i < ArrayOfBullets.Length; i++)
		{
			ArrayOfBullets[i].enabled = i < bulletsLeft;
		}
		
		BulletLabel.text = "x" + bulletsLeft;
		// With 3 left, flashing starts; a count of 4 or more stops the blinking, and the flash
		// sprites keep their last enabled state.
		isFlashing = bulletsLeft < 4;
	}
	
	void Update()
	{
		if (isFlashing == true)
		{
			FlashBullets();
		}
	}
	
	/// <summary>
	/// The first flash sprite's state decides the phase. Lit sprites hide after half of flashSpeed,
	/// and dark ones relight after the full flashSpeed: with 0.2 they show for 0.1 s and hide for
	/// 0.2 s. Relighting shows only the first bulletsLeft sprites.
	/// </summary>
	private void FlashBullets()
	{
		if (ArrayOfFlashBullets[0].enabled == true)
		{
			if (Time.time - lastFlash > flashSpeed / 2f)
			{
				for (int i = 0; i < ArrayOfFlashBullets.Length; i++)
					ArrayOfFlashBullets[i].enabled = false;
				
				lastFlash = Time.time;
			}
		}
		else
		{
			if (Time.time - lastFlash > flashSpeed)
			{
				for (int i = 0; i < ArrayOfFlashBullets.Length; i++)
					ArrayOfFlashBullets[i].enabled = i < bulletsLeft;
				
				lastFlash = Time.time;
			}
		}
	}
}
