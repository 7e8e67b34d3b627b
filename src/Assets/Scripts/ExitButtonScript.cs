using UnityEngine;

public class ExitButtonScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //To exit out of the Build
    public void ExitButton()
    {
        // Application.Quit is ignored in the Editor and only closes a built player.
        Application.Quit();
    }
}
