/*
 * Picks a pseudo-random garment from the Parse class prendas that matches categoria and tipo, and
 * puts its image on cubo. calling starts a chain of three coroutines. ramdomize counts the
 * matching rows and turns a random number from 1 to 9 into an index. view fetches the matching
 * rows and keeps the ObjectId at that index in id. texturizando loads that object's byte field
 * into a texture. Each step polls its task once per frame, so count, id and dato are written by
 * the task continuation before the next step reads them.
 */
using UnityEngine;
using System.Collections;
using Parse;
using System.Linq;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class RAMDON : MonoBehaviour 
{
	public Text texto;
	public int count;
	public string categoria, id, tipo;
	public System.Collections.IList armor;
	public float numero;
	public int number;
	private float x;
	private int posicion;
	public GameObject cubo;
	public byte[] dato;

	// Use this for initialization
	void Start () 
	{

		number = UnityEngine.Random.Range(1, 10);
		Debug.Log(number);
		ParseClient.Initialize (new ParseClient.Configuration()  
			{
				ApplicationId = "YOUR_PARSE_APPLICATION_ID",
				WindowsKey = "YOUR_PARSE_WINDOWS_KEY",
				Server = "https://parseapi.back4app.com"
			});
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public IEnumerator ramdomize()
	{
		number = UnityEngine.Random.Range(1, 10);

		ParseQuery<ParseObject> query = ParseObject.GetQuery("prendas").WhereEqualTo("categoria", categoria).WhereEqualTo("tipo", tipo);
		var querytask = query.CountAsync().ContinueWith(t => 
			{
				count = t.Result;
				Debug.Log(count);
			});

		while (!querytask.IsCompleted) 
		{
			yield return null;
		}

		// Example: with count 7 and number 4, numero is 28, x is 2.8 and posicion is 2. Because
		// number is at most 9, posicion stays below count, and it is 0 when count is 0.
		numero = count * number;
		x = numero / 10;
		posicion = (int) x;
		Debug.Log(posicion);

		StartCoroutine(view());

	}

	public void calling()
	{
		StartCoroutine(ramdomize());
	}

	public IEnumerator view()
	{
		ParseQuery<ParseObject> query = ParseObject.GetQuery("prendas").WhereEqualTo("categoria", categoria).WhereEqualTo("tipo", tipo);
		var check = query.FindAsync ().ContinueWith (t => 
			{
				List<ParseObject> prendas = t.Result.ToList();

				id = prendas[posicion].ObjectId;

			});

		while (!check.IsCompleted) 
		{
			yield return null;
		}
		// No garment found (or the query failed): id was not set, so nothing is loaded.
		if (check.IsFaulted) yield break;

		StartCoroutine(texturizando());

	}

	public IEnumerator texturizando()
	{
		ParseQuery<ParseObject> query = ParseObject.GetQuery("prendas");

		var consulta = query.GetAsync(id).ContinueWith( t=>
				{
					dato = t.Result.Get<byte[]>("prendaimagenbyte");

				});

		while (!consulta.IsCompleted) 
		{
			yield return null;
		}
		if (consulta.IsFaulted) yield break;

		// The 2x2 size is only a starting size; LoadImage resizes the texture to the decoded
		// image.
		Texture2D tex = new Texture2D (2, 2);
		tex.LoadImage (dato);
		cubo.GetComponent<Renderer>().material.mainTexture = tex;
	}
}
