using UnityEngine;

public class Rename : MonoBehaviour {
void Awake()
{
if (transform.name != transform.parent.name)
{
transform.name = transform.parent.name;
}
}
// Update is called once per frame
void Update () 
{
if (transform.name != transform.parent.name)
{
transform.name = transform.parent.name;
}
}

}
