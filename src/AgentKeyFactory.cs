/*
 * Hands out key objects from one shared instance. createKey() numbers keys 1, 2, 3 and so on after
 * each clear, while createKey(int) uses a given ID without moving the counter.
 */
using UnityEngine;

public class AgentKeyFactory
{
    private static AgentKeyFactory akf;
    private int keyID;

    private AgentKeyFactory()
    {

    }

    public static AgentKeyFactory getInstace(){
        if(akf == null){
            akf = new AgentKeyFactory();
        }
        return akf;
    }

    public IKeyContainer createKey()
    {
        keyID++;
        return new KeyObject(keyID);
    }

    public IKeyContainer createKey(int newKeyID) // for keys oter that 1,2,3...
    {
        return new KeyObject(newKeyID);
    }

    public void clear()
    {
        keyID = 0;
    }
}
