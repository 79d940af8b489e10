/*
 * Localizes the main-menu UI from an XML string table chosen by the stored language. Awake picks
 * the EN or PL menu resource, setLanguage maps each child element's name attribute to its text
 * inside the langfile element, and SetMenuLang writes the looked-up strings into the menu, dialog,
 * page and warning labels. getString returns an empty string when no table is loaded or a key is
 * unknown.
 */
using System.Xml;
using System.Collections;
using UnityEngine;
public class Lang_load : MonoBehaviour
{
	//Attributes
public  UnityEngine.UI.Text[] menu, menu2;
public UnityEngine.UI.Text rulestext,helptext;

public UnityEngine.UI.Text[] closetext,applytext, pagetext;

public UnityEngine.UI.Text maxpointstext;

public UnityEngine.UI.Text hswarningtext;
public UnityEngine.UI.Text ballwarningtext;

public UnityEngine.UI.Text langtext;
public UnityEngine.UI.Text[] mail;

	private Hashtable Strings;
	//Methods
	public virtual void setLanguage(string path, string language)
	{
			
		TextAsset xmlData = Resources.Load(path, typeof(TextAsset)) 
			as TextAsset;
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(xmlData.text);
		Strings = new Hashtable();
	
		// The indexer takes the first child element whose name matches language; both resources
		// use langfile.
		XmlElement elem = xmlDoc.DocumentElement[language];
		if (elem != null)
		{
			foreach (XmlElement e in elem)
			{
				// A repeated name attribute makes Hashtable.Add throw, which stops the load
				// partway.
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


	// Without "en" or "pl" the scene changes, but the getString calls below still run and give
	// empty strings.
	if(lang=="en")
			setLanguage("Langs/EN_MENU","langfile");	
	else if(lang=="pl")
			setLanguage("Langs/PL_MENU","langfile");	
		else
			Application.LoadLevel("langsel");
		
		// Prints the app_name entry to the console, or logs a missing-key error instead.
		Debug.Log(getString("app_name"));
		SetMenuLang();
		
		}
	
	
	public virtual void SetMenuLang () 
	{
		menu[0].text = getString("single_menu");
		menu[1].text = getString("hotseat_menu");
		menu[2].text = getString("balls_menu");
		menu[3].text = getString("help_menu");
		
		
		menu[4].text = getString("options_menu");
		menu[5].text = getString("exit_menu");
		
		
		
		menu2[0].text = getString("rateus_menu");
		menu2[1].text = getString("login_gp_menu");
		menu2[2].text = getString("leaderboard_gp_menu");
		menu2[3].text = getString("arch_gp_menu");
		
		rulestext.text = getString("rules_text_menu");
		// The table marks paragraph breaks with .n., which become two CRLF line breaks; for
		// example "A.n.B" becomes A, a blank line, then B.
		helptext.text = getString("help_text_menu").Replace(".n.", "\r\n\r\n"); 
		
		
		// One close label fills all five close buttons, so closetext needs at least five entries.
		closetext[0].text = getString("close_menu");
		closetext[1].text = getString("close_menu");
		closetext[2].text = getString("close_menu");
		closetext[3].text = getString("close_menu");
		closetext[4].text = getString("close_menu");
		
		 applytext[0].text = getString("apply_menu");
		
		pagetext[0].text = getString("nextpage_text_menu");
		pagetext[1].text = getString("prevpage_text_menu");
		
		 maxpointstext.text = getString("maxpoint_menu");

		 hswarningtext.text = getString("hs_warning_menu");
		 ballwarningtext.text = getString("ball_warning_menu");
		 
		 langtext.text = getString("lang_menu");

		 mail[0].text = getString("translate_help1");
		 mail[1].text = getString("translate_help2");
		 
	
	}
}
