using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rewrites the score text every frame from scorePoint, which BulletBreak increments.
/// </summary>
public class ShowPoints : MonoBehaviour
{
    public Text myScore;
    public int scorePoint;

     // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       myScore.text = " Score: " + scorePoint.ToString();  
    }
}
