/*
 * Static helpers for game code: stepping a value toward a target, building pools of particle
 * systems or GameObjects and reusing their idle members, a blocking connectivity check, and the
 * fractional part of a float. Pools are plain lists kept by the caller. The Create methods fill a
 * list with stopped or inactive copies under a parent, and the Play/Get methods hand out the first
 * idle entry.
 */
using System.Collections.Generic;
using System.Net;
using System.IO;
using UnityEngine;
using System;

public class Utility : MonoBehaviour {

	/// <summary>
	/// Moves cur one step toward req and snaps to req once closer than step. For example, cur 2,
	/// req 5, step 1.5 gives 3.5, then 5.
	/// </summary>
	public static float CurToReq(float cur, float req, float step)
	{
		float d = Mathf.Abs (cur - req);

		if (d < step) {
			cur = req;
		}
		else if (cur < req) 
		{
			cur += step;
		}
		else
		{
			cur -= step;
		}

		return cur;
	}

	public static int CurToReq(int cur, int req, int step)
	{
		float d = Mathf.Abs (cur - req);

		if (d < step) {
			cur = req;
		}
		else if (cur < req) 
		{
			cur += step;
		}
		else
		{
			cur -= step;
		}

		return cur;
	}

	public static List<ParticleSystem> CreatePS_Pool (ParticleSystem prefab, int num, Transform parent)
	{
		List<ParticleSystem> pool = new List<ParticleSystem> ();

		
		for (int i = 0; i < num; i++) {
			ParticleSystem part = (ParticleSystem)GameObject.Instantiate (prefab);
			// Left stopped with playOnAwake off, so copies stay idle until PlayPS_Pool picks them.
			part.Stop ();
			part.playOnAwake = false;
			part.transform.SetParent (parent);
            pool.Add(part);
			

			
		}

		return pool;
	}

	public static ParticleSystem PlayPS_Pool (List<ParticleSystem> pool, Vector3 position) {

		for (int i = 0; i < pool.Count; i++) {

			if (pool[i].isStopped)
			{
				// The object is disabled while cleared and moved, then re-enabled and played at
				// the new position.
				pool[i].gameObject.SetActive(false);
				pool[i].Clear();

				pool[i].transform.position = position;
			
				pool[i].gameObject.SetActive(true);
				pool[i].Play();

			
				return pool[i];
			
			}
		
		}

			// If no entry is stopped, the first system comes back as it is, still playing and not
			// restarted. An empty pool gives null.
			return pool.Count>0?pool[0]:null;

	
	}

	public static List<GameObject> CreateGO_Pool (GameObject prefab, int num, Transform parent)
	{
		List<GameObject> pool = new List<GameObject> ();

		
		for (int i = 0; i < num; i++) {
			GameObject go = (GameObject)GameObject.Instantiate (prefab);
			go.SetActive(false);
			go.transform.SetParent (parent);
			pool.Add(go);
		
		}
		
		return pool;
	}


	public static List<GameObject> CreateGO_Pool (GameObject [] prefab, int num, Transform parent)
	{
		List<GameObject> pool = new List<GameObject> ();

		
		for (int i = 0; i < num; i++) {
			// Integer Random.Range excludes its upper bound, so any prefab in the array can fill
			// each slot.
			GameObject go = (GameObject)GameObject.Instantiate (prefab[UnityEngine.Random.Range(0, prefab.Length)]);
			go.SetActive(false);
			go.transform.SetParent (parent);
			pool.Add(go);
			
		}
		
		return pool;
	}


	public static GameObject GetGO_Pool (List<GameObject> pool, Vector3 position) {

        if (pool == null)
        {
            return null;
        }

		for (int i = 0; i < pool.Count; i++) {

            if (pool[i] == null)
            {
                continue;
            }

			// An inactive entry counts as free. Rotation and angular velocity are reset here, but
			// linear velocity is not.
			if (!pool[i].activeSelf)
			{
				pool[i].transform.position = position;
                pool[i].transform.rotation = Quaternion.identity;

                if (pool[i].GetComponent<Rigidbody>() != null)
                {

                    Rigidbody rigi = pool[i].GetComponent<Rigidbody>();
                    rigi.angularVelocity = Vector3.zero;
                }


				pool[i].SetActive(true);
				
				return pool[i];
				
			}
			
		}

        // When every entry is busy, the pool grows by a clone of its first object under the same
        // parent. The clone keeps that object's rotation.
        if (pool.Count > 0)
        {
            GameObject go = (GameObject)Instantiate(pool[0]);
            go.SetActive(false);
            go.transform.SetParent(pool[0].transform.parent);
            pool.Add(go);

            go.transform.position = position;
            go.SetActive(true);

            return go;
        }
        else
        {
            return null;
        }
	}


    /// <summary>
    /// Makes a synchronous request and reads up to 80 characters of a body with status 200 to 298.
    /// Any exception gives empty text and false, and so does a body containing the
    /// schema.org/WebPage text.
    /// </summary>
    public static bool InetExists()
    {
        string HTMLText = string.Empty;
        string url = "http://google.com";
        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
        try
        {
            using (HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse())
            {
                if ((int)response.StatusCode >= 200 && (int)response.StatusCode < 299)
                {
                    using (StreamReader stream = new StreamReader(response.GetResponseStream()))
                    {
                        char[] read = new Char[80];
                        stream.Read(read, 0, read.Length);

                        foreach (char c in read)
                        {
                            HTMLText += c;
                        }


                    }
                }
            }
        }
        catch
        {
            // failed
            HTMLText = string.Empty;

        }
        Debug.Log(HTMLText);
        // now test the content
        return HTMLText != string.Empty && !HTMLText.Contains("schema.org/WebPage");
    }

	/// <summary>
	/// The cast truncates toward zero, so 3.75 gives 0.75 and -2.25 gives -0.25.
	/// </summary>
	public static float Fraction(float value)
	{
		return value-((int)value);
	}
}
