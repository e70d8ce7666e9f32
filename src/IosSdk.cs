/*
 * Static iOS SDK entry points for init, login and purchase; each method body is empty, so calls
 * have no effect.
 */
using UnityEngine;

public class IosSdk  {
	
    public static void Init(string appkey) { }
    
    public static void Login() { }

    public static void Buy(string game_area, string game_level, string orderid, string game_price, string role_id, string game_role_name, string subject, string game_guid, string game_sign) { }
}
