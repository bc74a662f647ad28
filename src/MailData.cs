using LitJson;
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// 邮件世界数据
/// </summary>
public class MailData
{
 public string accessory;
 public string context;
 public int id;
 public string fromName;
 public string title;
 public int type;
 public long createDate;
 public bool lingqu=false;
 public List<int[]> getFujian()
        {
            List<int[]> fujian = new List<int[]>();
            string[] temp1 = accessory.Split(';');
            for (int i = 0; i < temp1.Length; i++)
            {
                string[] temp2 = temp1[i].Split(',');
                int[] jiangli = new int[2];
                jiangli[0] = int.Parse(temp2[0]);
                jiangli[1] = int.Parse(temp2[1]);
                fujian.Add(jiangli);
            }
            return fujian;
        }

}
