/*
 * Shows the vectorizer's compare_texts result for the two input fields, using the vectorizer on
 * the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using vQuery;

public class tests : MonoBehaviour {
	private vectorizer _vectorizer = null;
	public InputField _text1;
	public InputField _text2;
	public Text _result;
	void Start()
	{
		this._vectorizer = gameObject.GetComponent<vectorizer>();
	}
	public void BeginCompareTwoText () {
		this._result.text = string.Empty+this._vectorizer.compare_texts(this._text1.text, this._text2.text);
	}
}
