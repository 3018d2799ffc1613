using UnityEngine;

public class slim: MonoBehaviour
{
    [SerializeField]
    public Transform[] point;
    public Collider2D col;
    /// <summary>
    /// Target index; toggles between 0 and 1, so point needs two entries.
    /// </summary>
    public int i=1;
    // Start is called before the first frame update
    void Start()
    {
        
    }
     public void Awake()
    {
        col=GetComponent<Collider2D>();
        
    }
   public void Move()
   {
     transform.position=Vector2.MoveTowards(transform.position,point[i].position,1*Time.deltaTime);
    // MoveTowards lands exactly on the target, so exact equality holds.
    if(transform.position.y==point[i].position.y)
    {
        
        if(i==1)
        {
            i=0;
        }
        else
        {
            i=1;
        }
    }
   }
    // Update is called once per frame
    void Update()
    {
       Move();
    }
}
