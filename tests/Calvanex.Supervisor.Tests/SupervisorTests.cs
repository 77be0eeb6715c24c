/*
 * End-to-end tests drive a running supervisor through its HTTP API, using a shared fixture. They
 * check the effects on the supervised service: its process id, whether its watchdog answers,
 * whether it is listed in the info endpoint, and rows in the database. The fixture is shared by
 * the whole class, and every test blocks on EnsureRunningAsync first, so a test that terminates or
 * stops the service also starts it again before it ends. A restart is detected by polling
 * WaitUntil for a process id different from the one read before, together with an answering
 * watchdog. Direct database edits go through Scalar and are undone in finally blocks.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace Calvanex.Supervisor.Tests
{
    public class SupervisorTests : IClassFixture<SupervisorFixture>
    {
        /// <summary>
        /// Base route for every request here; the process-level routes add a process query
        /// parameter that names the node.
        /// </summary>
        private const string Api = "/api/supervisor";
        private readonly SupervisorFixture _fixture;

        public SupervisorTests(SupervisorFixture fixture)
        {
            _fixture = fixture;
            // xUnit builds a new test class instance for each test, so this runs before every test
            // and lets each one start with the supervisor up, even if an earlier test terminated
            // it.
            _fixture.EnsureRunningAsync().Wait();
        }

        [Fact]
        public async Task Info_lists_the_supervised_service()
        {
            string info = await _fixture.GetAsync(Api + "/info");

            // The info body is matched as raw JSON fragments, which checks that the service is
            // listed with the port the fixture expects without deserialising it.
            Assert.Contains($"\"name\":\"{SupervisorFixture.ServiceName}\"", info);
            Assert.Contains($"\"port\":{_fixture.ServicePort}", info);
            Assert.True(await _fixture.IsAliveAsync(SupervisorFixture.ServiceName));
            // An unknown node name must give a plain not-alive answer, not an error.
            Assert.False(await _fixture.IsAliveAsync("no-such-node"));
        }

        [Fact]
        public async Task Processes_stop_start_and_restart_the_service()
        {
            const string process = "?process=" + SupervisorFixture.ServiceName;

            // These checks run right after stop returns, with no polling, so the node must already
            // be down and its watchdog silent when the response arrives.
            Assert.Equal(HttpStatusCode.OK, (await _fixture.PostAsync(Api + "/processes/stop" + process)).StatusCode);
            Assert.False(await _fixture.IsAliveAsync(SupervisorFixture.ServiceName));
            Assert.False(await _fixture.WatchdogAnswersAsync());

            Assert.Equal(HttpStatusCode.OK, (await _fixture.PostAsync(Api + "/processes/start" + process)).StatusCode);
            // Start is checked by polling the watchdog with a limit of 20, not by a single check
            // right after the call.
            Assert.True(await SupervisorFixture.WaitUntil(_fixture.WatchdogAnswersAsync, 20));
            // Baseline for the restart: it counts only when ServicePid differs from this value and
            // the watchdog answers again, so the old process still answering does not pass.
            int? pid = _fixture.ServicePid();

            Assert.Equal(HttpStatusCode.OK, (await _fixture.PostAsync(Api + "/processes/restart" + process)).StatusCode);
            Assert.True(await SupervisorFixture.WaitUntil(async () => _fixture.ServicePid() != pid && await _fixture.WatchdogAnswersAsync(), 20));
            Assert.True(await _fixture.IsAliveAsync(SupervisorFixture.ServiceName));
        }

        [Fact]
        public async Task Processes_start_refuses_a_started_an_unknown_an_unstartable_and_an_unlicensed_node()
        {
            // The fixture has already started the service, so a second start is refused with 500
            // and a message in the body.
            HttpResponseMessage again = await _fixture.PostAsync(Api + "/processes/start?process=" + SupervisorFixture.ServiceName);
            Assert.Equal(HttpStatusCode.InternalServerError, again.StatusCode);
            Assert.Contains("has already activated and started", await again.Content.ReadAsStringAsync());

            HttpResponseMessage unknown = await _fixture.PostAsync(Api + "/processes/start?process=no-such-node");
            Assert.Equal(HttpStatusCode.InternalServerError, unknown.StatusCode);
            Assert.Contains("doesn't exist in cluster", await unknown.Content.ReadAsStringAsync());

            // The default node's runner is not in this SDK folder: nothing starts, nothing is tracked.
            HttpResponseMessage noRunner = await _fixture.PostAsync(Api + "/processes/start?process=(default)");
            Assert.Equal(HttpStatusCode.InternalServerError, noRunner.StatusCode);
            Assert.Contains("no process has been started", await noRunner.Content.ReadAsStringAsync());
            // The refused default-node start must leave the supervised service listed.
            Assert.Contains(SupervisorFixture.ServiceName, await _fixture.GetAsync(Api + "/info"));

            // A custom node needs quota from the root activation key; there is none, so the quota is 0.
            _fixture.Scalar($"INSERT INTO {SupervisorFixture.Schema}.nodes (id, name, port, nodetype, localnodequota, activatablenodeactivationkey) " +
                      "VALUES (gen_random_uuid(), 'custom-node', 9999, 'Local', 1, 'AAAA')");
            // The inserted row is deleted in finally, so a failed assertion does not leave the
            // custom node in the nodes table for later tests.
            try
            {
                HttpResponseMessage custom = await _fixture.PostAsync(Api + "/processes/start?process=custom-node");
                Assert.Equal(HttpStatusCode.InternalServerError, custom.StatusCode);
                Assert.Contains("could not request quota", await custom.Content.ReadAsStringAsync());
                // After the quota refusal, no process for the custom node may be left alive.
                Assert.False(await _fixture.IsAliveAsync("custom-node"));
            }
            finally
            {
                _fixture.Scalar($"DELETE FROM {SupervisorFixture.Schema}.nodes WHERE name = 'custom-node'");
            }
        }

        [Fact]
        public async Task Watch_loop_restarts_a_killed_service_unless_it_is_paused()
        {
            const string process = "?process=" + SupervisorFixture.ServiceName;
            // Value throws if ServicePid returns null, so this test needs the service running when
            // it begins.
            int pid = _fixture.ServicePid().Value;
            // The process is killed from outside the API, so only the watch loop can replace it;
            // success is a new pid plus an answering watchdog within a limit of 30.
            Process.GetProcessById(pid).Kill();
            Assert.True(await SupervisorFixture.WaitUntil(async () => _fixture.ServicePid() != pid && await _fixture.WatchdogAnswersAsync(), 30));

            await _fixture.PostAsync(Api + "/processes/pause" + process);
            // The pid is read again because the first kill produced a new process.
            pid = _fixture.ServicePid().Value;
            Process.GetProcessById(pid).Kill();
            // A fixed 3000 ms wait is used instead of polling because the expected outcome is that
            // nothing happens.
            await Task.Delay(3000);
            // ServicePid still returning the killed pid shows that the paused supervisor did not
            // replace the process.
            Assert.Equal(pid, _fixture.ServicePid());
            Assert.False(await _fixture.WatchdogAnswersAsync());

            await _fixture.PostAsync(Api + "/processes/resume" + process);
            // After resume, the watch loop must notice the dead process and start a new one.
            Assert.True(await SupervisorFixture.WaitUntil(async () => _fixture.ServicePid() != pid && await _fixture.WatchdogAnswersAsync(), 30));
        }

        [Fact]
        public async Task Restart_request_from_the_event_store_restarts_the_service_even_after_a_refused_second_start()
        {
            // The supervisor is already supervising: this start is refused and must leave the
            // running supervision as it is.
            Assert.Equal(HttpStatusCode.OK, (await _fixture.PostAsync(Api + "/start")).StatusCode);
            // Baseline pid, so the restart request below can be seen as a change of process.
            int? pid = _fixture.ServicePid();
            // Writes a restart request straight into the event store on the named journal. The
            // content is the event type name, a separator marker and a JSON body naming the
            // service. The doubled braces in the interpolated string produce literal braces.
            _fixture.Scalar("INSERT INTO \"CalvanexEventStore\".events (createdby, content, journal) VALUES (now(), " +
                      $"'RestartRequestevent-type-separator{{\"ServiceName\":\"{SupervisorFixture.ServiceName}\"}}', 'calvanex-sub-journal')");

            // A new pid shows that the supervision left running after the refused start picked up
            // the event.
            Assert.True(await SupervisorFixture.WaitUntil(async () => _fixture.ServicePid() != pid && await _fixture.WatchdogAnswersAsync(), 30));
        }

        [Fact]
        public async Task Supervisor_terminate_start_and_restart()
        {
            // Counting ServiceStop events before acting lets the test check the increase, whatever
            // earlier tests recorded.
            string countStops = $"SELECT count(*) FROM {SupervisorFixture.Schema}.securityevents WHERE eventtype = 'ServiceStop'";
            long stops = (long)_fixture.Scalar(countStops);

            Assert.Equal(HttpStatusCode.OK, (await _fixture.PostAsync(Api + "/terminate?postgreRun=true")).StatusCode);
            // After terminate, the service is gone from info and its watchdog is silent.
            Assert.DoesNotContain(SupervisorFixture.ServiceName, await _fixture.GetAsync(Api + "/info"));
            Assert.False(await _fixture.WatchdogAnswersAsync());
            // Terminate adds exactly one ServiceStop event.
            Assert.Equal(stops + 1, (long)_fixture.Scalar(countStops));

            Assert.Equal(HttpStatusCode.OK, (await _fixture.PostAsync(Api + "/start")).StatusCode);
            Assert.True(await SupervisorFixture.WaitUntil(_fixture.WatchdogAnswersAsync, 20));
            int? pid = _fixture.ServicePid();

            Assert.Equal(HttpStatusCode.OK, (await _fixture.PostAsync(Api + "/restart")).StatusCode);
            Assert.True(await SupervisorFixture.WaitUntil(async () => _fixture.ServicePid() != pid && await _fixture.WatchdogAnswersAsync(), 20));
            // Restart adds one more stop (stops + 2 in total); the start between them added none.
            Assert.Equal(stops + 2, (long)_fixture.Scalar(countStops));
        }

        [Fact]
        public async Task Start_that_cannot_record_its_event_stops_the_nodes_it_started()
        {
            // Terminate first, so the start below is a fresh one.
            Assert.Equal(HttpStatusCode.OK, (await _fixture.PostAsync(Api + "/terminate?postgreRun=true")).StatusCode);
            // With the table renamed, the start cannot record its event. The table is renamed back
            // in finally so that later tests can record events.
            _fixture.Scalar($"ALTER TABLE {SupervisorFixture.Schema}.securityevents RENAME TO securityevents_off");
            try
            {
                // Start still answers OK; the failure shows only in that no node is left running.
                Assert.Equal(HttpStatusCode.OK, (await _fixture.PostAsync(Api + "/start")).StatusCode);
                // WaitUntil must return false here: the watchdog may not answer within a limit of
                // 5.
                Assert.False(await SupervisorFixture.WaitUntil(_fixture.WatchdogAnswersAsync, 5));
                Assert.DoesNotContain(SupervisorFixture.ServiceName, await _fixture.GetAsync(Api + "/info"));
            }
            finally
            {
                _fixture.Scalar($"ALTER TABLE {SupervisorFixture.Schema}.securityevents_off RENAME TO securityevents");
            }

            // With the table restored, a normal start must bring the service back, which leaves
            // the supervisor as later tests expect it.
            Assert.Equal(HttpStatusCode.OK, (await _fixture.PostAsync(Api + "/start")).StatusCode);
            Assert.True(await SupervisorFixture.WaitUntil(_fixture.WatchdogAnswersAsync, 20));
        }

        [Fact]
        public async Task Nginx_start_restart_and_stop()
        {
            // Nginx is checked from outside by requesting its root on the fixture's port.
            string nginx = $"http://127.0.0.1:{_fixture.NginxPort}/";

            Assert.Equal(HttpStatusCode.OK, (await _fixture.PostAsync(Api + "/nginx/start")).StatusCode);
            Assert.True(await SupervisorFixture.WaitUntil(() => _fixture.AnswersAsync(nginx), 10));

            Assert.Equal(HttpStatusCode.OK, (await _fixture.PostAsync(Api + "/nginx/restart")).StatusCode);
            Assert.True(await SupervisorFixture.WaitUntil(() => _fixture.AnswersAsync(nginx), 10));

            Assert.Equal(HttpStatusCode.OK, (await _fixture.PostAsync(Api + "/nginx/stop")).StatusCode);
            // After stop, the test polls until the root no longer answers.
            Assert.True(await SupervisorFixture.WaitUntil(async () => !await _fixture.AnswersAsync(nginx), 10));
        }

        [Fact]
        public async Task Activation_is_forwarded_to_the_activation_server_which_refuses()
        {
            // The key is sent as a JSON string body. The refusal comes back in the body, with code
            // -1 and the word refused, while the HTTP status stays OK.
            HttpResponseMessage response = await _fixture.PostAsync("/api/activation/activate", "\"ABCD-EFGH-IJKL\"");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            string body = await response.Content.ReadAsStringAsync();
            Assert.Contains("\"code\":-1", body);
            Assert.Contains("refused", body);
        }
    }
}
