using System;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.UI;
using Newtonsoft.Json.Linq;
using NorvoVo.ServiceMatrixGlobal;
using Xunit;

namespace Tests
{
    /// <summary>The service matrix part (010) on a database with its custom tables.</summary>
    public class ServiceMatrixTests
    {
        private string ann, john, annMatrix, ticket;

        private JObject Database()
        {
            JObject db = Support.Database();
            Support.ContactField(db, "CURSO", "Curso");
            Support.ContactField(db, "SMID", "Service_Matrix_ID");
            db["PickLists"] = JArray.Parse("[ { Name: 'Curso', Items: [ 'Excel Basico', 'Word' ] }, { Name: 'Service_Matrix_ID', Items: [ 'SM1', 'SM2' ] } ]");
            Support.Table(db, "Boleto Pendiente", "Curso", "Profesional");
            Support.Table(db, "Boleto Evs", "Producto ID", "Boleto Pendiente", "Product:Decimal", "Fecha de Envio", "Cantidad:Decimal", "Total:Decimal", "Estado", "Orden Cod");
            Support.Table(db, "Boleto prov", "Curso", "Product", "Fecha de Envio", "Estado", "Orden Cod");
            Support.Table(db, "Customer Service Matrix", "Service_Matrix_ID", "Workflow");
            Support.Table(db, "Vendor Service Matrix", "Service_Matrix_ID", "Customer Service Matrix", "Cost:Decimal", "Vendor", "Priority:Decimal", "Hidden_Cost1:Decimal", "Service", "Hidden_Cost2");
            Support.Table(db, "Customer Service Request", "Service_Matrix_ID", "Cost", "Vendor", "Service", "Hidden_Cost2");

            ann = Support.Contact(db, "{ FIRSTNAME: 'Ann', LASTNAME: 'Lee', SMID: 'SM1' }");
            john = Support.Contact(db, "{ FIRSTNAME: 'John', LASTNAME: 'Smith', SMID: 'SM2' }");
            annMatrix = Support.Row(db, "Customer Service Matrix", "{ Service_Matrix_ID: 'old' }", ann);
            Support.Row(db, "Vendor Service Matrix", "{ 'Customer Service Matrix': '" + annMatrix + "', Vendor: 'Stale' }", ann);
            Support.Row(db, "Customer Service Request", "{ Service_Matrix_ID: 'SM1', Cost: '10.5', Vendor: 'V1', Service: 'Install' }");
            Support.Row(db, "Customer Service Request", "{ Service_Matrix_ID: 'SM12', Cost: '7', Vendor: 'V2', Service: 'Repair' }");
            Support.Row(db, "Customer Service Request", "{ Service_Matrix_ID: 'SM2', Cost: 'n/a', Vendor: 'V3', Service: 'Audit' }");

            ticket = Support.Row(db, "Boleto Pendiente", "{ Curso: 'Word' }", Support.AdminId);
            Support.Row(db, "Boleto Evs", "{ 'Boleto Pendiente': '" + ticket + "', Estado: 'old line' }", Support.AdminId);
            Support.Row(db, "Boleto prov", "{ Curso: 'Excel Basico', Product: '25.50', 'Fecha de Envio': 'Monday', Estado: 'Open', 'Orden Cod': 'E1' }");
            Support.Row(db, "Boleto prov", "{ Curso: 'Excel Basico Avanzado', Product: 'free', Estado: 'Open', 'Orden Cod': 'E2' }");
            Support.Row(db, "Boleto prov", "{ Curso: 'Word', Product: '9', Estado: 'Open', 'Orden Cod': 'W1' }");
            return db;
        }

        /// <summary>ServiceMatrix.OnActLogon past its licence check, as it is written.</summary>
        private static ServiceMatrix Logon(ActApplication app)
        {
            ServiceMatrix plugin = new ServiceMatrix { ActApp = app };
            Support.Call(plugin, "getEntities");
            Assert.True((bool)Support.Get(plugin, "entitiesLoaded"));
            Support.Call(plugin, "RegistrarCommand", "Tools.CerrarCaso", "Cerrar Caso", false, Support.Handler<CommandHandler>(plugin, "EjecutarActualizarBoletoPendiente"));
            Support.Set(plugin, "cfd_Curso", Support.Call(plugin, "GetContactFieldDescriptor", "Curso"));
            Support.Set(plugin, "mfd_Curso", Support.Call(plugin, "GetEvsPendFieldDescriptor", "Curso"));
            Support.Set(plugin, "mfd_Profesional", Support.Call(plugin, "GetEvsPendFieldDescriptor", "Profesional"));
            Support.Set(plugin, "mfd_Sponsor", Support.Call(plugin, "GetEvsMatrizFieldDescriptor", "Boleto Pendiente"));
            Support.Set(plugin, "mfd_Product", Support.Call(plugin, "GetProvOrderFieldDescriptor", "Product"));
            Support.Set(plugin, "mfd_FechaEnvio", Support.Call(plugin, "GetProvOrderFieldDescriptor", "Fecha de Envio"));
            Support.Set(plugin, "mfd_Estado", Support.Call(plugin, "GetProvOrderFieldDescriptor", "Estado"));
            Support.Set(plugin, "mfd_Order", Support.Call(plugin, "GetProvOrderFieldDescriptor", "Orden Cod"));
            Contact user = app.ActFramework.CurrentUser.Contact;
            Support.Set(plugin, "cont_ActiveContact", user);
            user.Fields.FieldChanged += Support.Handler<MutableEntity.FieldCollection.FieldChangedHandler>(plugin, "Fields_FieldChanged");
            app.CurrentContactChanged += Support.Handler<EventHandler>(plugin, "actapp_CurrentContactChanged");
            return plugin;
        }

        [Fact]
        public void CloseCaseCommandRefreshesTheMatricesOfTheLookup()
        {
            ActApplication app = Support.Start(Database());
            Logon(app);
            Support.Lookup(app, ann, john);
            Assert.NotNull(app.Explorer.CommandBarCollection["MainMenu"].ControlCollection["Tools.CerrarCaso"]);

            Support.Script(Support.Reply(DialogResult.Yes), Support.Reply(DialogResult.OK));
            app.ExecuteCommand("Tools.CerrarCaso");

            Assert.Equal(new[] { "Service Matrix Global: There are 2 contacts in your global.\nWould you like to add them to the global?", "Service Matrix Global: Completed" }, Support.Messages);
            JObject saved = Support.Saved(app);
            JToken[] matrices = Support.Rows(saved, "Customer Service Matrix").ToArray();
            Assert.Equal("SM1", (string)matrices.Single(r => (string)r["ID"] == annMatrix)["Values"]["Service_Matrix_ID"]);
            string johnMatrix = (string)matrices.Single(r => (string)r["Contacts"][0] == john)["ID"];
            Assert.Equal("SM2", (string)matrices.Single(r => (string)r["ID"] == johnMatrix)["Values"]["Service_Matrix_ID"]);

            JToken[] vendors = Support.Rows(saved, "Vendor Service Matrix").ToArray();
            // SM1 takes its own template row and not SM12's.
            Assert.Equal(new[] { "V1:10.5:1" }, vendors.Where(v => (string)v["Values"]["Customer Service Matrix"] == annMatrix).Select(Vendor).OrderBy(v => v));
            Assert.Equal(new[] { "V3:0:1" }, vendors.Where(v => (string)v["Values"]["Customer Service Matrix"] == johnMatrix).Select(Vendor));
            Assert.Equal(ann, (string)vendors.First(v => (string)v["Values"]["Customer Service Matrix"] == annMatrix)["Contacts"][0]);

            // Without the Service_Matrix_ID picklist the run stops at its warning.
            JObject bare = Database();
            bare["PickLists"] = new JArray();
            app = Support.Start(bare);
            Logon(app);
            Support.Lookup(app, ann, john);
            Support.Script(Support.Reply(DialogResult.Yes), Support.Reply(DialogResult.OK));
            app.ExecuteCommand("Tools.CerrarCaso");
            Assert.EndsWith("Please open the Service Matrix Global tab and save the workspace.", Support.Messages.Last());
            Assert.Equal("old", (string)Support.Rows(Support.Saved(app), "Customer Service Matrix").Single()["Values"]["Service_Matrix_ID"]);
        }

        private static string Vendor(JToken row)
        {
            return row["Values"]["Vendor"] + ":" + (decimal)row["Values"]["Cost"] + ":" + (decimal)row["Values"]["Priority"];
        }

        [Fact]
        public void ChangingTheCourseRebuildsTheTicketsLines()
        {
            ActApplication app = Support.Start(Database());
            Logon(app);
            Contact user = app.ApplicationState.CurrentContact;

            app.ActFramework.Contacts.GetContactFieldDescriptor("CURSO", true).SetValue(user, "excel basico");

            JObject saved = Support.Saved(app);
            Assert.Equal("Excel Basico", (string)Support.Rows(saved, "Boleto Pendiente").Single()["Values"]["Curso"]);
            JToken[] lines = Support.Rows(saved, "Boleto Evs").ToArray();
            Assert.Equal(new[] { "E1:25.5:25.5:Monday", "E2:0:0:" }, lines.Select(l => l["Values"]["Orden Cod"] + ":" + (decimal)l["Values"]["Product"] + ":" + (decimal)l["Values"]["Total"] + ":" + l["Values"]["Fecha de Envio"]).OrderBy(l => l));
            Assert.All(lines, l => Assert.Equal(ticket, (string)l["Values"]["Boleto Pendiente"]));
            Assert.All(lines, l => Assert.Equal(Support.AdminId, (string)l["Contacts"][0]));

            // After a switch, the contact now shown gets a ticket of its own when its course changes.
            app.MoveContact(1);
            app.ActFramework.Contacts.GetContactFieldDescriptor("CURSO", true).SetValue(app.ApplicationState.CurrentContact, "Word");
            Assert.Single(Support.Rows(Support.Saved(app), "Boleto Pendiente"), r => (string)r["Contacts"][0] == Support.StandardId && (string)r["Values"]["Curso"] == "Word");
        }
    
        [Fact]
        public void ChangingTheCourseOfAClosedTicketPutsTheTicketsCourseBack()
        {
            JObject db = Database();
            Support.Rows(db, "Boleto Pendiente").Single()["Values"]["Profesional"] = "Finalizado";
            ActApplication app = Support.Start(db);
            Logon(app);
            Contact user = app.ApplicationState.CurrentContact;

            Support.Script(Support.Reply(DialogResult.OK));
            app.ActFramework.Contacts.GetContactFieldDescriptor("CURSO", true).SetValue(user, "Excel Basico");

            Assert.Single(Support.Messages, m => m.StartsWith("Boleto: "));
            JObject saved = Support.Saved(app);
            Assert.Equal("Word", (string)Support.Values(saved, Support.AdminId)["CURSO"]);
            Assert.Equal("old line", (string)Support.Rows(saved, "Boleto Evs").Single()["Values"]["Estado"]);
        }
    }
}
