/*
 * Holds a Facebook user's first name, last name and profile picture. The names start as empty
 * strings, the picture starts as null, and the setters store values without checks.
 */
using UnityEngine;

public class FacebookUser
{
	private string firstName = string.Empty;
	private string lastName = string.Empty;
	private Texture profilePicture;

	public string FirstName 
	{
		get
		{
			return firstName;
		}
		set
		{
			firstName = value;
		}
	}

	public string LastName
	{
		get
		{
			return lastName;
		}
		set
		{
			lastName = value;
		}
	}

	public Texture ProfilePicture
	{
		get
		{
			return profilePicture;
		}
		set
		{
			profilePicture = value;
		}
	}
}
