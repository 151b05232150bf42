/*
 * Builds a floating "+N" pickup label at runtime and drifts it upward while it fades. initText
 * adds the UI components and parents the label to the HeartsCanvas-tagged canvas. It converts the
 * followed object's world position to screen space and picks start and end points. Only then does
 * it set canDrift, so Update does nothing before setup ends. Update lerps the position and colour
 * by driftPosition and destroys the label at 0.85.
 */
using UnityEngine;

public class tz_driftText : MonoBehaviour {

	RectTransform heartsRectT;
	RectTransform myRect;
	
	Transform objectToFollow;

	UnityEngine.UI.Text myText;
	
	bool canDrift;
	
	Vector2 startPosition;
	Vector2 endPosition;
	/// <summary>
	/// Grows by 0.005 to 0.008 per frame, so the label lives about 107 to 170 frames. It is
	/// destroyed at 0.85, when alpha is still 15% of the original.
	/// </summary>
	float driftPosition;
	private Color myColor;
	private float driftSpeed;
	private float startX;
	private float startY;
	
	// Update is called once per frame
	void Update () {
		if(canDrift == true){
			Vector2 position = Vector2.Lerp(startPosition, endPosition, driftPosition);
			
			myRect.anchoredPosition = position;
			
			myText.color = Color.Lerp(myColor, Color.clear, driftPosition);
			
			if(driftPosition < 1){
				driftPosition += driftSpeed;
			}
			if(driftPosition >= 0.85f){
				Destroy(this.gameObject);
			}
		}
	}
	
	public void initText(Color recievedColor, GameObject recievedGO, int amount, string positioning){
		canDrift = false;
		driftSpeed = Random.Range(0.005f, 0.008f);
	
		this.gameObject.layer = LayerMask.NameToLayer("UI");
		myRect = this.gameObject.AddComponent<RectTransform>();
		myRect.sizeDelta = new Vector2(100, 30);
		
		this.gameObject.AddComponent<CanvasRenderer>();
		myText = this.gameObject.AddComponent<UnityEngine.UI.Text>();
		myText.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
		
		myText.fontStyle = FontStyle.Bold;
		myText.alignment = TextAnchor.MiddleCenter;
		myText.fontSize = 20;
		
		heartsRectT = GameObject.FindWithTag("HeartsCanvas").GetComponent<RectTransform>();
		this.gameObject.transform.SetParent(GameObject.FindWithTag("HeartsCanvas").transform);
		driftPosition = 0;
		 
		myText.color = recievedColor;
		myColor = recievedColor;
		string type= string.Empty;
		
		// The exact colour picks the suffix: red gives "H", white gives "P", and any other colour
		// gives none. For example, amount 2 in red shows "+2H".
		if(recievedColor == Color.red){
			type = "H";//"heart";
		}
		if(recievedColor == Color.white){
			type = "P";//"pill";
		}
		
		objectToFollow = recievedGO.transform;
		myText.text = "+"+amount+type+string.Empty;
	
		Vector2 ViewportPosition= RectTransformUtility.WorldToScreenPoint(Camera.main, objectToFollow.position);
		// Shifts the screen point by half the canvas size. For an 800x600 canvas, screen point
		// (500,400) becomes (100,100).
		myRect.anchoredPosition = ViewportPosition-heartsRectT.sizeDelta/2;
		// A positioning value other than these three leaves startX and startY at their current
		// values, which are zero on a new component.
		if(positioning == "down"){
			startX = myRect.anchoredPosition.x + Random.Range(-30f, 30f);
			startY = myRect.anchoredPosition.y+ Random.Range(10f, 30f) * -1;
		}
		if(positioning == "up"){
			startX = myRect.anchoredPosition.x + Random.Range(-30f, 30f);
			startY = myRect.anchoredPosition.y+ Random.Range(10f, 30f);
		}
		if(positioning == "random"){
			startX = myRect.anchoredPosition.x + Random.Range(-30f, 30f);
			startY = myRect.anchoredPosition.y+ Random.Range(-30f, 30f);
		}
		startPosition = new Vector2(startX, startY);
		// The label rises 35 to 45 units straight up from its start point.
		endPosition = new Vector2(startX, startY+Random.Range(35f, 45f));
		
		canDrift = true;
	}
}
