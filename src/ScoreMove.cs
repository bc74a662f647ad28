/*
 * Moves a thief craft that collects items. It first enters until it is 150 pixels inside the right
 * edge, then has 30 seconds. While no item lies within radius 5 on the Item layer it wanders
 * between random points. When items are found it picks one, chases it at triple speed and takes it
 * on contact. When the 30 seconds end it triggers its Win animation and leaves to the left.
 * isSeekTaget serves both modes: while wandering it means a new wander point is due, and while
 * chasing it must be true for the chase to run.
 */
using UnityEngine;

    public class ScoreMove : MoveInterFace
    {
        private Transform tran;
        private Transform itemTran;

        private Vector3 tagetPos;
        private Vector3 direction;



        private float pickTimer = 0;
        private float existTimer = 30f;

        private bool isSeekTaget = true;


        

        public void Move(PlaneM planeBase)
        {
            if (tran == null)
            {
                tran = planeBase.transform;
            }

            if (Camera.main.WorldToScreenPoint(tran.position).x >= Screen.width - 150)
            {
                tran.Translate(Vector3.left * planeBase.plane.moveSpeed * Time.deltaTime);

            }
            else
            {
                existTimer -= Time.deltaTime;
            if (existTimer <= 0)
            {
                planeBase.normalanim.SetTrigger("Win");


                AnimatorStateInfo animatorStateInfo = planeBase.normalanim.GetCurrentAnimatorStateInfo(0);
                // The exit only moves while the animator is in this state, so the craft holds
                // still until the Win transition reaches it.
                if (animatorStateInfo.IsName("Take 001 0"))
                {
                    tran.Translate(Vector3.left * (planeBase.plane.moveSpeed + 3) * Time.deltaTime);
                }
                return;
            }



            Collider[] cols = Physics.OverlapSphere(tran.position, 5, 1 << LayerMask.NameToLayer("Item"));
            if (cols.Length > 0 && itemTran == null)
            {
                int itemIndex = Random.Range(0, cols.Length);
                itemTran = cols[itemIndex].transform;

                // An item that is off screen or has no BaseItem is dropped and the frame ends, so
                // another pick happens next frame.
                if (Camera.main.WorldToScreenPoint(itemTran.position).x < 0 || Camera.main.WorldToScreenPoint(itemTran.position).x > Screen.width || Camera.main.WorldToScreenPoint(itemTran.position).y < 0 || Camera.main.WorldToScreenPoint(itemTran.position).y > Screen.height || cols[itemIndex].GetComponent<BaseItem>() == null)
                {
                    itemTran = null;
                    return;
                }

                tagetPos = itemTran.transform.position;
                isSeekTaget = true;
            }


            if (cols.Length == 0)
            {

                tran.Translate(direction.normalized * planeBase.plane.moveSpeed * Time.deltaTime);

                // Coming within 0.5 of the wander point flags a new one, which is chosen just
                // below.
                if (Vector3.Distance(tran.position, tagetPos) <= 0.5f) {
                    isSeekTaget = true;
                }


                if (isSeekTaget)
                {
                    // Float Random.Range accepts reversed bounds, so the point lies between -4 and
                    // 4 in x and between -2 and 2 in y.
                    tagetPos = new Vector3(Random.Range(4f, -4f), Random.Range(2f, -2f), 0);
                    direction = tagetPos - tran.position;

                    isSeekTaget = false;
                }
            }

           
            else if (isSeekTaget&&itemTran!=null)
            {
                direction = (itemTran.position - tran.position);
                    tran.Translate(direction.normalized * (planeBase.plane.moveSpeed*3) * Time.deltaTime);

                if (Vector3.Distance(tran.position, itemTran.position) <= 0.3f)
                {
                    planeBase.normalanim.SetTrigger("Skill");
                    Music.Instance().PlayCombatMusic("emy_get");

                    if (itemTran.GetComponent<BaseItem>() == null)
                    {
                        itemTran = null;
                        pickTimer = 0;
                        return;
                    }
                    int id = itemTran.GetComponent<BaseItem>().itemId;
                    // Only item id 610 is recorded in goodsID; every other picked item is simply
                    // destroyed.
                    if (id == 610)
                    {
                        planeBase.plane.goodsID.Add(id);
                    }

                    GameObject.Destroy((itemTran.gameObject));
                    // The qiangFen effect is spawned as a child so it follows the craft, and it is
                    // removed after half a second.
                    GameObject go = GameObject.Instantiate(PlaneAssetManage.qiangFen, planeBase.transform.position, Quaternion.identity);
                    go.transform.SetParent(planeBase.transform);
                    GameObject.Destroy(go, 0.5f);

                    itemTran = null;
                    pickTimer = 0;

                 
                }
            }
            
        }

        }
    }
