/*
 * Static lookups that turn numeric ids or avatar codes into sprites held in the inspector arrays
 * of a Sprites component in the scene. Each call finds that component again with FindObjectOfType,
 * so an active Sprites object must exist whenever a lookup runs. Most lookups return slot 0 for an
 * id at or beyond the array length, so those arrays need at least one sprite.
 */
using UnityEngine;

public class Sprites : MonoBehaviour {

	public Sprite[] menDrivers;         // men drivers                 (0)
	public Sprite[] womenDrivers;       // women drivers               (1)
	public Sprite[] menAvatars;         // men users                   (2)
	public Sprite[] womenAvatars;       // women users                 (3)
	public Sprite[] trucks;             // virtual trucks              (4)
	public Sprite[] rating;             // rating                      (5)
	public Sprite[] trailers;           // physic trailers             (6)
    public Sprite[] graphicTrailers;    // graphic trailers            (7)

	/// <summary>
	/// Ids from 0 to trucks.Length - 1 pick that sprite; any larger id falls back to slot 0, e.g.
	/// id 9 with 5 trucks gives trucks[0].
	/// </summary>
	public static Sprite getTruck(int id){
		
		if (FindObjectOfType<Sprites> ().trucks.Length <= id) {
			return FindObjectOfType<Sprites>().trucks[0];
		}
		else {
			return FindObjectOfType<Sprites>().trucks[id];
		}
		
	}

    /// <summary>
    /// Only the exact string "male" selects menDrivers; any other gender, null included, reads
    /// womenDrivers, and both branches fall back to slot 0 as getTruck does.
    /// </summary>
    public static Sprite getDriver(int id, string gender)
    {

		if (gender == "male")
        {
			if (FindObjectOfType<Sprites>().menDrivers.Length <= id)
            {
				return FindObjectOfType<Sprites>().menDrivers[0];
			}
			else
            {
				return FindObjectOfType<Sprites>().menDrivers[id];
			}
		}
		else
        {
			if (FindObjectOfType<Sprites>().womenDrivers.Length <= id)
            {
				return FindObjectOfType<Sprites>().womenDrivers[0];
			}
			else
            {
				return FindObjectOfType<Sprites>().womenDrivers[id];
			}
		}

	}

    /// <summary>
    /// Expects one letter, m or f, followed by an index, e.g. "m3" gives menAvatars[3], while "f12"
    /// with ten women avatars gives womenAvatars[0].
    /// </summary>
    public static Sprite getAvatar(string avatar)
    {

        try
        {

            if (avatar.Substring(0, 1) == "m")
            {
                if (FindObjectOfType<Sprites>().menAvatars.Length <= int.Parse(avatar.Substring(1)))
                {
                    return FindObjectOfType<Sprites>().menAvatars[0];
                }
                else
                {
                    return FindObjectOfType<Sprites>().menAvatars[int.Parse(avatar.Substring(1))];
                }
            }
            else if (avatar.Substring(0, 1) == "f")
            {
                if (FindObjectOfType<Sprites>().womenAvatars.Length <= int.Parse(avatar.Substring(1)))
                {
                    return FindObjectOfType<Sprites>().womenAvatars[0];
                }
                else
                {
                    return FindObjectOfType<Sprites>().womenAvatars[int.Parse(avatar.Substring(1))];
                }
            }

        }
        catch (System.Exception)
        {
            // A null or empty code, or a suffix int.Parse rejects, such as the empty suffix of
            // "m", lands here and yields menAvatars[0].
            return FindObjectOfType<Sprites>().menAvatars[0];
        }

        // Reached when the first letter is neither m nor f.
        return FindObjectOfType<Sprites>().menAvatars[0];
    }

    public static Sprite getManDriver(int id)
    {
        
        if (FindObjectOfType<Sprites>().menDrivers.Length <= id)
        {
            return FindObjectOfType<Sprites>().menDrivers[0];
        }
        else
        {
            return FindObjectOfType<Sprites>().menDrivers[id];
        }
       
    }

    public static Sprite getWomanDriver(int id)
    {
       
        if (FindObjectOfType<Sprites>().womenDrivers.Length <= id)
        {
            return FindObjectOfType<Sprites>().womenDrivers[0];
        }
        else
        {
            return FindObjectOfType<Sprites>().womenDrivers[id];
        }

    }


    public static Sprite getTrailer(int id)
	{
        if (FindObjectOfType<Sprites>().trailers.Length <= id)
        {
            return FindObjectOfType<Sprites>().trailers[0];
        }
        else
        {
            return FindObjectOfType<Sprites>().trailers[id];
        }
    }

    public static Sprite getGraphicTrailer(int id)
    {
        if (FindObjectOfType<Sprites>().graphicTrailers.Length <= id)
        {
            return FindObjectOfType<Sprites>().graphicTrailers[0];
        }
        else
        {
            return FindObjectOfType<Sprites>().graphicTrailers[id];
        }
    }

    /// <summary>
    /// Unlike the other lookups there is no fallback, so id must already be a valid index into
    /// rating.
    /// </summary>
    public static Sprite getRating(int id)
	{
		return FindObjectOfType<Sprites>().rating[id];
	}
	
}
