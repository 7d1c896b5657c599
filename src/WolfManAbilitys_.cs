using UnityEngine;

public class WolfManAbilitysç : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
