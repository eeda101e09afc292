/*
 * Subscriber that stores each message with its parameters and the Unity time it arrived, in
 * arrival order; Of returns the parameter arrays of one message, and On subscribes a new recorder
 * to a static type's messages.
 */
using System.Collections.Generic;
using System.Linq;
using RENRELOR;
using UnityEngine;

public class Recorder : ISubscriber
{
    public readonly List<KeyValuePair<Message, object[]>> Received = new List<KeyValuePair<Message, object[]>>();
    public readonly List<float> Times = new List<float>();

    public string Description { get; set; }

    public void Reaction(Message message, params object[] parameters)
    {
        Received.Add(new KeyValuePair<Message, object[]>(message, parameters));
        Times.Add(Time.time);
    }

    public object[][] Of(Message message)
    {
        return Received.Where(r => r.Key == message).Select(r => r.Value).ToArray();
    }

    public static Recorder On(StaticType type)
    {
        Recorder recorder = new Recorder();
        type.AddSubscriber(recorder);
        return recorder;
    }
}
