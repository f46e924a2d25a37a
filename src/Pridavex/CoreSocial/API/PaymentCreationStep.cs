/*
 * Handles payments in the Created state by building a task and a minimal-detail renderer for each,
 * handing the renderer to CancelOperation, and, when the renderer succeeds, passing the task's
 * response data to DispatchState.
 */
using System;
using Pridavex.CoreSocial.API.Model;

internal sealed class PaymentCreationStep : SocialSessionBase
{
    public PaymentCreationStep(WelmeVanPlatform platform, EntityCollection entities)
        : base(platform, entities)
    {
    }

    public override bool Start()
    {
        // Returns false on every call; no startup work is done here.
        return false;
    }

    protected override bool IsAwaitingPayment(PaymentRecord p)
    {
        return p.GetState() == PaymentState.Created;
    }

    protected override void ShowPaymentDialog(PaymentRecord p)
    {
        var task = new ComponentTask(((ControllerBase)this).Cancel().GetRequestContext(), ((ControllerBase)this).Cancel().GetRequestExecutor(), p, null, ((ControllerBase)this).Cancel().GetConnection());
        var renderer = new ResponseRenderer(((ControllerBase)this).Cancel().GetRequestContext(), ((ControllerBase)this).Cancel().GetRequestExecutor(), DetailLevel.Minimal, ((ControllerBase)this).Cancel().GetConnection());

        ((Element)renderer).SetTag(task);
        renderer.AddChild(task);
        // The task was stored as the renderer's tag so this handler can read it back through
        // Tag().
        renderer.AddSucceededHandler(new EventHandler<TaskStatusEventArgs>(OnRendererSucceeded));
        CancelOperation(renderer);
    }

    private void OnRendererSucceeded(object sender, TaskStatusEventArgs args)
    {
        var task = args.GetState().Tag() as ComponentTask;
        // If the tag is missing or is not a ComponentTask, the `as` cast yields null and null is
        // dispatched rather than an exception being thrown.
        DispatchState(task != null ? task.GetResponseData() : null);
    }
}
