using UnityEngine;
using UnityEngine.UI;

public class SelectionArrows : MonoBehaviour

{
    public SpriteRenderer leftArrow;
    public SpriteRenderer rightArrow;
    public Sprite arrowNormal;
    public Sprite arrowHighlighted;
    public bool selected;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (selected)
        {
            leftArrow.sprite = arrowHighlighted;
            rightArrow.sprite = arrowHighlighted;
        }
        else
        {
            leftArrow.sprite = arrowNormal;
            rightArrow.sprite = arrowNormal;
        }
    }
}
