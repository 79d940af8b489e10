/*
 * Fills the in-game Text labels from a localized XML string table. Awake picks the stored
 * language's resource, setLanguage parses it into a name-to-text Hashtable taken from the children
 * of the langfile element, and SetMenuLang copies eight looked-up strings into txt. getString
 * returns an empty string when no table or no matching key exists.
 */
using System.Xml;
using System.Collections;
using UnityEngine;
public class Lang_game : MonoBehaviour
{
	//Attributes
	public UnityEngine.UI.Text[] txt;
	
	private Hashtable Strings;
	//Methods
	public virtual void setLanguage(string path, string language)
	{
			
		TextAsset xmlData = Resources.Load(path, typeof(TextAsset)) 
			as TextAsset;
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(xmlData.text);
		Strings = new Hashtable();
	
		XmlElement elem = xmlDoc.DocumentElement[language];
		if (elem != null)
		{
			foreach (XmlElement e in elem)
			{
				// Hashtable.Add throws on a repeated name attribute, so each key may appear only
				// once inside a language element.
				Strings.Add(e.GetAttribute("name"), e.InnerText);
			}
		} 
		else 
		{
			UnityEngine.Debug.LogError("The specified language does not exist: " + language);
		}
	}
	public virtual string getString(string name)
	{
		if (Strings == null)
			return string.Empty;
		// An unknown key logs an error, while a missing table stays silent.
		if (!Strings.ContainsKey(name))
		{
			UnityEngine.Debug.LogError("The specified string does not exist: " + name); 
			return string.Empty;
		} 
		return (string) Strings[name];
	}

	public virtual void Awake () 
	{
		var lang = PlayerPrefs.GetString("lang","none");


	// Any other stored value loads the langsel scene, but SetMenuLang still runs; with no table
	// loaded getString gives empty strings.
	if(lang=="en")
			setLanguage("Langs/EN_INGAME","langfile");	
	else if(lang=="pl")
			setLanguage("Langs/PL_INGAME","langfile");	
		else
			Application.LoadLevel("langsel");
		SetMenuLang();
		
		}
	
	
		/// <summary>
		/// txt needs at least eight entries, or indexing past its end throws.
		/// </summary>
		public virtual void SetMenuLang () 
	{
		txt[0].text = getString("player_game");
		txt[1].text = getString("op_game");
		txt[2].text = getString("score_game");
		txt[3].text = getString("monets_game");
		txt[4].text = getString("continue_game");
		txt[5].text = getString("exitg_game");


		txt[6].text = getString("exit_game");

	   txt[7].text = getString("cancel_game");
	}
}
