using UnityEngine;

public class Player : MonoBehaviour
{
    [SerializeField] int worldUnits = default;
    [SerializeField] float minX = 1.24f;
    [SerializeField] float maxX = 14.64f;

    // Start is called before the first frame update
    void Start()
    {   
                
    }

    // Update is called once per frame
    void Update()
    {
        var mousePositionInPixels = Input.mousePosition.x;
        var screenWidthInPixels = Screen.width;
        
        // Screen fraction times worldUnits: the mouse at 960 of 1920 pixels with worldUnits 16
        // gives 8.
        float mousePositionInUnits = mousePositionInPixels / screenWidthInPixels * worldUnits; //if only writing in same units, no need to specify floats, but it is good practice

        Vector2 playerPosition = new Vector2(transform.position.x, transform.position.y);
        // Clamped so the paddle stays between minX and maxX; y is kept.
        playerPosition.x = Mathf.Clamp(mousePositionInUnits, minX, maxX);
        transform.position = playerPosition;
    }
}
